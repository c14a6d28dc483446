/*
 * A pickup that acts only on colliders tagged Player: it shows its text, if set, in the Canvas
 * serif window, restores 10 HP capped at the maximum in Common, updates the player HP gauge and
 * then destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class Item : MonoBehaviour
{
	private Rigidbody _rigidbody;
	private StageCharacter _character;
	public string _text = string.Empty;
	public string _funcName = string.Empty;
	
	public virtual void Start()
	{
		_rigidbody = (Rigidbody)GetComponent(typeof(Rigidbody));
		_character = (StageCharacter)GetComponent(typeof(StageCharacter));
	}
	
	public virtual void Update()
	{
	}

	public virtual void OnTriggerEnter(Collider collider)
	{
		if( collider.gameObject.tag == "Player" )
		{
			if( _text != string.Empty )
			{
				SerifWindow window = ( (CanvasControl)GameObject.Find( "Canvas" ).gameObject.GetComponent( typeof(CanvasControl) ) ).getSerifWindow();
		
				window.setVisible( true );
				window.setTextColor( 1, 1, 1 );
				// A time of 4 shows one more character every 5 frames, and null means no callback
				// when the text is done.
				window.setTextAnimation( _text, 4, null );
			}

			Common.playerHp += 10;
			if ( Common.playerHp > Common.playerMaxhp ) 
				Common.playerHp = Common.playerMaxhp;
			
			( (HPGauge)GameObject.Find( "PlayerHPGauge" ).gameObject.GetComponent( typeof(HPGauge) ) ).setGaugeAnimation( Common.playerHp, Common.playerMaxhp );
			Destroy( gameObject );
		}
	}
}
