/*
 * Draws the player's energy as a bar in the lower-left corner, using the IDamageable found on the
 * Player-tagged object at Start.
 */
using UnityEngine;

public class Hud : MonoBehaviour 
{
	private GameObject _player;
	private IDamageable _playerDamage;
	private int _playerLifeBarWidth = 100;
	private int _playerLifeBarHeight = 22;
	
	// Use this for initialization
	private void Start () 
	{
		_player = GameObject.FindGameObjectWithTag("Player");
		if(_player!=null)
		{
			_playerDamage = _player.GetComponent(typeof(IDamageable)) as IDamageable;
		}
	}
	
	void OnGUI() 
	{
		if(_playerDamage!=null)
		{
			// Integer math: energy 75 with the 100-pixel width gives 75 pixels, and zero or less
			// draws nothing.
			int lifeWidth = _playerDamage.GetEnergy() * _playerLifeBarWidth /100;
			
			if(lifeWidth>0)
			{
				Rect r =new Rect(10, Screen.height - _playerLifeBarHeight - 10, lifeWidth,_playerLifeBarHeight);
				GUI.Box(r,"");
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
