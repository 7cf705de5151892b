/*
 * Draws the player's health bar. Start locates the player through Agent, and Update copies the
 * player's Health into hp. OnGUI draws an overlay frame on top of a fill that is clipped to hp.
 */
using System;
using UnityEngine;

[Serializable]
public class HeadsUpDisplay : MonoBehaviour
{
	public Texture2D texHbarOverlay;
	public Texture2D texHbar;
	public float hp;
	
	#region monobehavior
	public HeadsUpDisplay ()
	{
	}
	#endregion
	#region monobehavior
	public virtual void Start ()
	{
		//find player
		Agent.FindPlayer();
	}

	public virtual void Update ()
	{
		//update hp
		hp = ((Player)Agent.Player.GetComponent(typeof(Player))).Health;
	}

	public virtual void OnGUI ()
	{
		int w = Screen.width;
		int h = Screen.height;
		float sh = Mathf.Min(w, h);
		float scf = sh / 1400f;

		// draw health bar
		Vector2 hptl = new Vector2(678 * scf, 80 * scf);
		Vector2 hpbr = new Vector2(671 * scf, 38 * scf);
		
		GUI.BeginGroup(new Rect(20, 20, hptl.x, hptl.y));
		// The clipping group's width scales with hp out of 100; at hp 50 and scf 1, 335.5 of the
		// 671 pixels show.
		GUI.BeginGroup(new Rect(2, 2, hp*(hpbr.x/100), hpbr.y));
		GUI.DrawTexture(new Rect(0, 0, hpbr.x, hpbr.y), texHbar);
		GUI.EndGroup();
		GUI.DrawTexture(new Rect(0, 0, hptl.x, hptl.y), texHbarOverlay);
		GUI.EndGroup();
	}
	#endregion
}
