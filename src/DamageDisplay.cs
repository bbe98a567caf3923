using UnityEngine;

public class DamageDisplay : MonoBehaviour {

	public Texture2D _firstHit;
	public Texture2D _finalHit;

	public static DamageDisplay _changeDamage;

	// Use this for initialization
	void Start () {
		// The static instance is set in Start. Callers before then get null or an older instance.
		_changeDamage= this;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Only damage values 1 and 2 change the texture. Any other value leaves it unchanged.
	/// </summary>
	public void DamageReport()
	{
		if(StaticVariables._carDamage==1)
		{
            gameObject.guiTexture.texture = _firstHit;
		}
		else if(StaticVariables._carDamage==2)
		{
            gameObject.guiTexture.texture = _finalHit;
		}
	}
}
