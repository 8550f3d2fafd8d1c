/*
 * Tests the swim prompt, moving objects along the x axis one frame at a time. The avatar at x = 1
 * is inside the trigger, and at -5 it is outside. Only the avatar shows the prompt. The second
 * test checks that repeated entries leave a single exit handler on the zone.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SwimTests
{
	static UWSwimmingCSM Prompt() { return Scene.Find<UWSwimmingCSM>("PfUiSwimmingCSM"); }

	/// <summary>
	/// Each move runs a frame so trigger enter and exit events fire before the next assertion.
	/// </summary>
	static void MoveTo(GameObject inObject, float inX)
	{
		inObject.transform.position = new Vector3(inX, 0, 0);
		EngineHost.Frame();
	}

	[Fact]
	public void ThePromptShowsWhileTheAvatarIsInTheTriggerAndNothingElseShowsIt()
	{
		Scene.Load("Swim");
		GameObject fish = new GameObject("Fish");
		fish.AddComponent<BoxCollider>();
		// A plain collider in the trigger does not show the prompt.
		MoveTo(fish, 1);
		Assert.False(Prompt().GetVisibility());
		MoveTo(AvAvatar.pObject, 1);
		Assert.True(Prompt().GetVisibility());
		Assert.Same(Scene.Find<UWSwimmingZone>("SwimZone"), Prompt().pSwimZone);
		MoveTo(AvAvatar.pObject, -5);
		Assert.False(Prompt().GetVisibility());
	}

	[Fact]
	public void LeavingTheZoneShowsThePromptAgainOnlyWhileInTheTrigger()
	{
		Scene.Load("Swim");
		GameObject avatar = AvAvatar.pObject;
		UWSwimmingZone zone = Scene.Find<UWSwimmingZone>("SwimZone");
		// Three enter and leave cycles give any duplicate event subscriptions a chance to pile up.
		for (int i = 0; i < 3; i++)
		{
			MoveTo(avatar, 1);
			MoveTo(avatar, -5);
		}
		MoveTo(avatar, 1);
		// The prompt is hidden by hand, so showing again below has to come from the move through x
		// = 2.5 and back.
		Prompt().Show(false);
		MoveTo(avatar, 2.5f);
		MoveTo(avatar, 1);
		Assert.True(Prompt().GetVisibility());
		// Reads the zone's private exit event by reflection; exactly one subscriber must remain
		// after all the entries.
		Delegate handlers = (Delegate)typeof(UWSwimmingZone).GetField("OnSwimZoneTriggerExit", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(zone);
		Assert.Single(handlers.GetInvocationList());

		MoveTo(avatar, 2.5f);
		MoveTo(avatar, 4);
		MoveTo(avatar, -5);
		Assert.False(Prompt().GetVisibility());
	}
}
