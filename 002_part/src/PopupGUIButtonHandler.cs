/*
 * A button handler that opens the GamersNetwork achievements view on every press; entering or
 * exiting the button does nothing.
 */
using UnityEngine;
using TordeRel;
using TordeRel.GamersNetwork;

[AddComponentMenu("Scripts/PopupGUIButtonHandler")]
public class PopupGUIButtonHandler : ButtonHandler
{
	#region implemented abstract members of ButtonHandler
	public override void OnButtonPressed (Button button)
	{
		GamersNetwork.ShowAchievements ();
	}
	public override void OnButtonEntered (Button button) {}
	public override void OnButtonExited (Button button) {}
	#endregion
}
