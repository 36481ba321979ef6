using UnityEngine;

public class DebugLog : MonoBehaviour
{
	private void Start()
	{
	}

	/// <summary>
	/// OnGUI may run several times per frame. Setting the font size changes the shared label skin
	/// for all later labels.
	/// </summary>
	private void OnGUI()
	{
		if (this.groundManager == null)
		{
			this.groundManager = GroundManager.instance;
		}
		if (this.groundManager.curGround != null)
		{
			Obstacles component = this.groundManager.curGround.GetComponent<Obstacles>();
			if (component != null)
			{
				GUI.skin.label.fontSize = 35;
				string text = component.GetObstacleName();
				text = text + "_" + GroundManager.instance.curGround.GetComponent<Ground>().moveSpeed;
				GUI.Label(new Rect(0f, 0f, 800f, 100f), text);
			}
		}
	}

	private GroundManager groundManager;
}
