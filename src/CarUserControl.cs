/*
 * Turns on-screen touch buttons plus external steering and gear state into car input. Each frame,
 * Update takes steering from steerworking and the reverse flag from changetexture, then walks the
 * touches. Touching the accelerate button steps the pedal 0.1 toward a per-car limit, forward or
 * backward by gear. Touching the brake zeroes throttle and raises drag until the car freezes
 * kinematic. Pausing freezes it through StopPauseCar.
 */
using UnityEngine;
using System.Collections;
[RequireComponent(typeof(CarController))]
public class CarUserControl : MonoBehaviour
{
		private CarController car; // the car controller we want to use
		private GUITexture Btn_Acceleration;
		private GUITexture Btn_Brake;
		private GUITexture Btn_Acceleration_Pressed;
		private GUITexture Btn_Brake_Pressed;
		private Texture Acceleration_Texture;
		private Texture Brake_Texture;
		private float pedal, v, h;
		private Vector3 StaticVehicle;
		private bool NoGoBack, isReverse, isGround;
		/// <summary>
		/// Shared flag that is true while the brake button is held, and cleared on accelerate or
		/// touch end.
		/// </summary>
		public static bool BrakeApplied;
		private float dragValue, speed, brakePower;
		/// <summary>
		/// Holds the most recently started instance so other code can reach it statically.
		/// </summary>
		public static CarUserControl carKinematicStop;
		public GameObject playUI;
		public GameObject pauseWindow;


	// Use this for initialization
	void Awake ()
	{
		// get the car controller
		BrakeApplied = false;
		StaticVehicle = new Vector3(0f,0f,0f);
		car = GetComponent<CarController> ();
    }


	void Start()
	{
		carKinematicStop = this; 
		
		// Per-car throttle ceiling and drag added per brake frame are picked by the spawned
		// clone's name, and any other name gets the highest values.
		if (this.gameObject.name == "1_Car(Clone)")
		{
			speed = 1.2f;
			brakePower = 0.1f;
		} 
		else if (this.gameObject.name == "2_Car(Clone)")
		{
			speed = 1.25f;
			brakePower = 0.11f;
		} 
		else if (this.gameObject.name == "3_Car(Clone)") 
		{
			speed = 1.3f;
			brakePower = 0.12f;
		} 
		else if (this.gameObject.name == "4_Car(Clone)") 
		{
			speed = 1.35f;
			brakePower = 0.13f;
		}
		else if (this.gameObject.name == "5_Car(Clone)") 
		{
			speed = 1.4f;
			brakePower = 0.14f;
		} 
		else 
		{
			speed = 1.5f;
			brakePower = 0.15f;
		}
		
		// The four button objects must exist in the scene under these names, with GUITexture
		// components, when Start runs.
		Btn_Acceleration = GameObject.Find ("Acceleration").guiTexture;
		Btn_Brake = GameObject.Find ("Brake").guiTexture;
		Btn_Acceleration_Pressed = GameObject.Find ("Acceleration_Pressed").guiTexture;
		Btn_Brake_Pressed = GameObject.Find ("Brake_Pressed").guiTexture;
		dragValue = 0f;
		NoGoBack = false;
		isReverse = false;
		v = 0f;
		h = 0f;
		pedal = 0f;
		Acceleration_Texture = Btn_Acceleration.texture;
		Brake_Texture = Btn_Brake.texture;
		GuiTextureSizer (Btn_Acceleration);
		GuiTextureSizer (Btn_Brake);
		GuiTextureSizer (Btn_Acceleration_Pressed);
		GuiTextureSizer (Btn_Brake_Pressed);
	}


	
	// Update is called once per frame
	void Update ()
	{
    h = steerworking.SteerAngle * -1;


// pass the input to the car!

car.Move(h, v);

isReverse = changetexture.swipegear;

Input.multiTouchEnabled = true;
	// Detect touches
		foreach(Touch touch in Input.touches)
		{
			// Touches register only while Began or Moved, so a still finger stops stepping the
			// pedal but keeps its value.
			if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved) 
			{
				InputReceived(touch.position);	
			}
			else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				// Ending any one touch resets throttle, drag and button looks, even if another
				// finger is still down.
				v = 0f;
				pedal = 0f;
				car.Move(h, v);
				rigidbody.drag = 0.1f;
				BrakeApplied = false;
				Btn_Acceleration.texture = Acceleration_Texture;
				Btn_Brake.texture = Brake_Texture;
				if (rigidbody.drag >= 0.2f && StaticVariables.gamePaused == false && BrakeApplied == false)
				{
					rigidbody.drag = 0.1f;
					rigidbody.isKinematic = false;
				}
			}
		}
		// Once no finger is down, a car frozen by hard braking is released; a paused car stays frozen.
		if (Input.touchCount <= 0 && rigidbody.isKinematic == true && StaticVariables.gamePaused == false)
		{
			rigidbody.isKinematic = false;
		}
    }


	/// <summary>
	/// Scales a button as if drawn on a 1280x800 page, so a 256-pixel-wide texture on a 1920-wide
	/// screen gets 1920*256/1280 = 384 pixels.
	/// </summary>
	void GuiTextureSizer (GUITexture GUITextureName)
	{
		GUITextureName.pixelInset = new Rect (0f, 0f, 
		                                      Screen.width * (GUITextureName.texture.width / GUIPageWidth),
		                                      Screen.height * (GUITextureName.texture.height / GUIPageHeight));
	}

float GUITextureHeight;
float GUITextureWidth;
float GUIPageWidth = 1280f;
float GUIPageHeight = 800f;

	private void InputReceived (Vector3 MouseInput)
	{
			// The limit is checked before adding, so pedal may pass speed by one 0.1 step, and
			// reverse mirrors this down to about -0.6.
			if (pedal <= speed && Btn_Acceleration.GetScreenRect ().Contains (MouseInput) && isReverse == false
			    && Btn_Acceleration.gameObject.activeInHierarchy == true) {
				pedal += 0.1f;
				v = pedal;
				car.Move (h, v);
				BrakeApplied = false;
				Btn_Acceleration.texture = Btn_Acceleration_Pressed.texture;
			} 
			else if (pedal >= -0.5f && Btn_Acceleration.GetScreenRect ().Contains (MouseInput) && isReverse == true 
		         && Btn_Acceleration.gameObject.activeInHierarchy == true) {
				pedal -= 0.1f;
				v = pedal;
				car.Move (h, v);
				BrakeApplied = false;
				Btn_Acceleration.texture = Btn_Acceleration_Pressed.texture;
			} 
			else if (rigidbody.velocity.magnitude > StaticVehicle.magnitude && Btn_Brake.GetScreenRect ().Contains (MouseInput)
			         && Btn_Brake.gameObject.activeInHierarchy == true) {
				Btn_Brake.texture = Btn_Brake_Pressed.texture;
				BrakeApplied = true;
				v = 0f;
				pedal = 0f;
				car.Move (h, v);

			if (NoGoBack == false) 
		    {
				// Drag builds only while the car moves and GroundedCar reports it grounded.
				if (rigidbody.velocity.magnitude > StaticVehicle.magnitude && GroundedCar.GroundedVehicle.isGrounded == true) 
                    {
                        // Drag climbs by brakePower each brake frame until above 10, then
                        // dragValue alone rises 0.1 per frame, and at 15 the body turns kinematic.
                        // With brakePower 0.1 from drag 0.1, that takes about 100 frames, then
                        // about 50 more.
                        if (rigidbody.drag <= 10) 
						{
                                rigidbody.drag += brakePower;
                                dragValue = rigidbody.drag;

						}
                        else 
						{
                                dragValue += 0.1f;

                                if (dragValue >= 15f) 
								{
                                        rigidbody.isKinematic = true;
                                        print("Halt");
                                }
                        }
                }

                
               
            }

			
		}

	}

	public void UnpauseCar()
	{
	}


	/// <summary>
	/// Stores the UI objects that UnpauseTime later toggles, and freezes or releases the car to
	/// match the shared pause flag.
	/// </summary>
	public void StopPauseCar(GameObject playerAreaUI, GameObject pausePanel)
	{
		playUI = playerAreaUI;
		pauseWindow = pausePanel;

		if (StaticVariables.gamePaused == true) 
		{
			rigidbody.isKinematic = true;
		} 
		else if (StaticVariables.gamePaused == false) 
		{
			rigidbody.isKinematic = false;
		}
	}
	
	/// <summary>
	/// After pauseTime seconds, releases the car and swaps the pause window for the play UI, so
	/// playUI and pauseWindow must already be set.
	/// </summary>
	IEnumerator UnpauseTime(float pauseTime)
	{
		yield return new WaitForSeconds (pauseTime);
		rigidbody.isKinematic = false;
		playUI.gameObject.SetActive (true);
		pauseWindow.gameObject.SetActive (false);

		
	}
}
