namespace PlayHaven {
	//
	// These types are from the objc PHPublisherContent_Requester.h
	//
	public enum DismissType {
		/// <summary>
		/// Unknown is pinned at zero so an unset value reads as Unknown, and the rest count up from
		/// one.
		/// </summary>
		Unknown	=	0,
		PHPublisherContentUnitTriggeredDismiss,
		PHPublisherNativeCloseButtonTriggeredDismiss,
		PHPublisherApplicationBackgroundTriggeredDismiss,
		PHPublisherNoContentTriggeredDismiss
	};
		
}
