/*
 * Drives the local Player from Unity input axes and runs a following camera. Update writes move
 * and fire input into the Player. While the Player is Shooting, Update tests each Enemy-tagged
 * object against a cone ahead of the player and calls BulletHit on each one with a clear line.
 * LateUpdate places Camera.main behind the player, or beside it when wall-hugging, and pulls the
 * camera in where geometry intervenes. OnGUI shows a pulsing restart prompt once Health is zero or
 * below.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerInputCamera : MonoBehaviour
{
	//camera & transform
	private Vector3 CamTarget;
	private Player PlayerCmpt;
	private Quaternion camRot;
	
//----------------//----------------//
	public virtual void UpdateCamera ()
	{
		Transform camTransform = Camera.main.transform;

		RaycastHit CamRayHit = new RaycastHit();
		
		//ray to camera
		Vector3 camRayPos = transform.position;
		// The default offset is 4 up and 4 back in world axes; it does not rotate with the player.
		Vector3 camRayVector = new Vector3(0, 4, -4);
		float camHeight = 4;
		
		//from walling
		EPlayerState playerState = PlayerCmpt.State;
		Vector3 WallHugDir = PlayerCmpt.WallHugDir;
		
		if (playerState == EPlayerState.WallHug)
		{
			camRayVector = WallHugDir * 2f + Vector3.up;
			camHeight = 2;
		}
		
		//cam ray
		if (Physics.Raycast(new Ray(camRayPos, camRayVector.normalized), out CamRayHit, camRayVector.magnitude))
		{
			//correct cam position;
			//if nothing above, raise cam
			
			bool blocked =
				Physics.Raycast(camRayPos, Vector3.up, camHeight);
			
			// On a hit the offset shrinks toward the hit distance. For example, a hit at 2.83 of
			// 5.66 gives t = 0.5, keeping 75% of the offset; if something is overhead, t is 1.0
			// and the camera sits at the hit.
			camRayVector = Vector3.Lerp(camRayVector, camRayVector * CamRayHit.distance / camRayVector.magnitude,
				1 - CamRayHit.distance / camRayVector.magnitude + (!blocked ? 0f : 0.5f));
				
			// With open space above, the height resets to camHeight, so the camera rises over the
			// obstacle instead of only pulling in.
			if (!blocked)
				camRayVector.y = camHeight;
		}

		// Position and rotation both ease at rate 10 per second, so the camera trails the player.
		camTransform.position = Vector3.Lerp(camTransform.position, transform.position + camRayVector, Time.deltaTime * 10);
		
		//cam target:
		CamTarget = transform.position + (playerState == EPlayerState.WallHug ? Vector3.zero : Vector3.up * 0.6f);


		camRot = Quaternion.Lerp(camRot, Quaternion.LookRotation (CamTarget - camTransform.position, Vector3.up), 10 * Time.deltaTime);
		camTransform.rotation = camRot;
	}
	
	#region monobehavior
	public virtual void Start ()
	{
		PlayerCmpt = (Player)GetComponent(typeof(Player));

		CamTarget = transform.position;
		PlayerCmpt.C_HitTimeout = 0.9f;
	}

	public virtual void Update ()
	{
		if (Input.GetKeyDown("enter") || Input.GetKeyDown("return"))
			Application.LoadLevel(Application.loadedLevelName);

		//player inputs
		PlayerCmpt.I_MoveDir = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
		PlayerCmpt.I_Fire    = Input.GetAxis("Fire1") > 0.5f;

		if (PlayerCmpt.State == EPlayerState.Shooting)
		{
			GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
			foreach (GameObject enemy in enemies)
			{
				//get pos
				Vector3 pt = enemy.transform.position;
				
				//transform into weapon space - scale it a bit to create a blunt cone instead of a cylinder for the Z axis here.
				Matrix4x4 m = Matrix4x4.TRS(transform.position, transform.rotation, new Vector3(1.0f,1.0f,1.0f)).inverse;
				Vector3 localPt = m.MultiplyPoint(pt);
				// Dividing by a tenth of the depth widens the accepted area with distance. The
				// half-radius of 0.5 allows ±0.05·z, which is ±0.5 at z = 10.
				localPt.x = localPt.x/(localPt.z*0.1f);
				localPt.y = localPt.y/(localPt.z*0.1f);
				
				//pick radius for x and y axis
				float halfRadius = 0.5f;
				
				// Enemies must also lie between 0.01 and 10 units ahead.
				if 	(localPt.x > -halfRadius && localPt.x < halfRadius &&
					 localPt.y > -halfRadius && localPt.y < halfRadius &&
					 localPt.z > 0.01f && localPt.z < 10.0f)
				{
					//check for obstructions
					Vector3 hitDir = pt - transform.position;
					RaycastHit hit = new RaycastHit();
					// Any collider on the line to the enemy but the enemy's own stops the hit.
					if (!Physics.Raycast(new Ray(transform.position, hitDir.normalized), out hit, hitDir.magnitude) || hit.collider.gameObject == enemy)
					{
						Player otherPlayer = (Player)enemy.GetComponent(typeof(Player));
						otherPlayer.BulletHit();
					}
				}
			}
		}

    }

	public virtual void LateUpdate ()
	{
		UpdateCamera();
	}

	public virtual void OnGUI ()
	{
		int w = Screen.width;
		int h = Screen.height;
		int sh = Mathf.Min(w, h);
		int fontSize = sh / 10;
		
		if (PlayerCmpt.Health <= 0)
		{
			// Alpha pulses between 0.6 and 1.0 once per second.
			GUI.color = new Color(0.8f, 0.2f, 0, Mathf.Sin(Time.time * Mathf.PI * 2f) * 0.2f + 0.8f);
			PlayerCmpt.AlertGUIStyle.fontSize = fontSize;
			PlayerCmpt.AlertGUIStyle.normal.textColor = GUI.color;
			GUI.Label(new Rect(fontSize, fontSize, w - fontSize * 2, h - fontSize * 2), "Press Enter to restart", PlayerCmpt.AlertGUIStyle);
			
			GUI.color = Color.white;
		}
	}
	#endregion


}
