/*
 * Watches colliders named "CarFront" and "CarBack" inside this trigger. It shows BarSlider, sets
 * EnergyBar.ValuePassed by which of them are in, and calls GameManager.gameManager.LevelWin once
 * both have stayed in for 2 s.
 */
using UnityEngine;
using System.Collections;


public class ParkingTrigger : MonoBehaviour {
		
		bool CarFront ;
		bool CarBack ;
		bool ParkWaiting ;
		GameObject BarSlider;
		public GameObject[] PathFollowCount;
		
		void Awake()
		{
				BarSlider = GameObject.Find ("BarSlider");
				PathFollowCount = GameObject.FindGameObjectsWithTag ("Path");
		}
		
		void Start ()
		{
				BarSlider.gameObject.SetActive (false);
		}
	
	
		void Update () 
		{
		}
		
		void OnTriggerStay (Collider ParkPosition)
		{
				// The bar reacts only while the number of objects tagged "Path", gathered once in
				// Awake, equals Path_Follow.PathRefScript.PathNumber.
				if (PathFollowCount.Length == Path_Follow.PathRefScript.PathNumber) 
				{
						BarSlider.gameObject.SetActive (true);
				
						if (ParkPosition.gameObject.name == "CarFront") 
						{	
								if (CarBack == false) 
								{
										// Bar values while inside: front alone gives 25, and back
										// gives 45 whether or not front is in. Both give 75, then
										// 85 once CarParked starts, since it sets 85 before its
										// first yield.
										EnergyBar.ValuePassed = 25;
								}
								CarFront = true;
						}
			
						if (ParkPosition.gameObject.name == "CarBack") 
						{
								EnergyBar.ValuePassed = 45;
								CarBack = true;
						}
			
						// OnTriggerStay runs every physics step, so a CarParked coroutine starts
						// only when none is waiting; while one waits the bar stays at 85.
						if (CarFront == true && CarBack == true) 
						{
								EnergyBar.ValuePassed = 75;
								if (ParkWaiting == false) 
								{
										StartCoroutine (CarParked (2));
								} else 
								{
										EnergyBar.ValuePassed = 85;
								}
						}
				}
		}
		
		/// <summary>
		/// Leaving drops the bar to 25 if the other end is still inside and to 0 otherwise, and
		/// hides the bar once both are out.
		/// </summary>
		void OnTriggerExit (Collider ParkPosition)
		{
				if (ParkPosition.gameObject.name == "CarFront") 
				{
						if (CarBack == false) 
						{
								EnergyBar.ValuePassed = 0;	
						} else 
						{
								EnergyBar.ValuePassed = 25;
						}
						CarFront = false;
				}
		
				if (ParkPosition.gameObject.name == "CarBack") 
				{
						if (CarFront == false) 
						{
								EnergyBar.ValuePassed = 0;	
						} else 
						{
								EnergyBar.ValuePassed = 25;
						}
						CarBack = false;
				}
		
				if (CarFront == false && CarBack == false) 
				{
						EnergyBar.ValuePassed = 0;
						BarSlider.gameObject.SetActive (false);
				}
		}
		
		IEnumerator CarParked (float ParkedSec)
		{
				ParkWaiting = true;
				EnergyBar.ValuePassed = 85;
				yield return new WaitForSeconds (ParkedSec);
				ParkWaiting = false;
				// Checked again after the wait, so pulling either end out within the 2 s cancels
				// the win.
				if (CarFront == true && CarBack == true) 
				{
					GameManager.gameManager.LevelWin ();
				}
		}


   

}
