	
public enum KeyboardType {
		DEFAULT,
		ASCIICAPABLE,
		/// <summary>
		/// Member names stay as they are, because renaming one changes the name text used by the
		/// enum.
		/// </summary>
		NUMBERS_ANDP_UNCTUATION,
		URL,
		NUMBER_PAD,
		PHONE_PAD,
		NAMEPHONE_PAD,
		EMAIL_ADDRESS,
}
