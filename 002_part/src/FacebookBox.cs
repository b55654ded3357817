/*
 * A message box with two rotating cog wheels; assigning an error shows it as red, centered text
 * and stops both wheels.
 */
using UnityEngine;
using TordeRel;

public class FacebookBox : MessageBox {
	public RotatingObject smallCogWheel;
	public RotatingObject largeCogWheel;
	public string error { set {
			text = value;
			label.color = Color.red;
			label.Commit();
			TextMeshUtility.CenterLabelWithScaleWorkaround(backgroundSprite, label, Vector3.zero);
			StopCogWheels();
		}}

	protected override void Awake () {
		base.Awake();
		// Both wheel references are checked at Awake because StopCogWheels dereferences them.
		ReferenceChecker.Check<RotatingObject>(gameObject, smallCogWheel);
		ReferenceChecker.Check<RotatingObject>(gameObject, largeCogWheel);
	}

	private void StopCogWheels () {
		smallCogWheel.angularSpeed = 0;
		largeCogWheel.angularSpeed = 0;
	}

}
