/*
 * At start, calls Common.init and then sets the player HP gauge to the current and maximum HP from
 * Common.
 */
using UnityEngine;

[System.Serializable]
public class Scene_Init : MonoBehaviour
{
	public virtual void Start()
	{
		Common.init();
		
		HPGauge hpGauge = (HPGauge)GameObject.Find( "PlayerHPGauge" ).gameObject.GetComponent( typeof(HPGauge) );
		hpGauge.setGauge( Common.playerHp, Common.playerMaxhp );
	}
}
