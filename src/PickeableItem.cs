/*
 * A pickup that scores once when the Player enters its trigger. The trigger adds score and plays a
 * sound by item type, hides the listed renderers, spawns a shine effect under the item, and
 * updates the top HUD. It also sets the flags that Update acts on: a 0.6 second countdown that
 * then deactivates the parent object, and a gradual fade of the listed objects' tint alpha.
 */
using UnityEngine;

public class PickeableItem : MonoBehaviour {
     
    public enum ItemType { ITM_SIMPLE = 0, ITM_SUPER = 1, ITM_PLATINUM_BRICK = 2 };

    public ItemType itemType;
    
    public GameObject shinePSPrefab;
    
    public GameObject[] objsToDisableOnPick;
    public GameObject[] objToFadeOnPick;
    
    /// <summary>
    /// Set on pickup; Update counts _accumTime up to 0.6 seconds while it is true.
    /// </summary>
    private bool _exploding = false;
    private float _accumTime;
    
    /// <summary>
    /// Blocks a second pickup from later trigger contacts, since the item stays active until the
    /// countdown ends.
    /// </summary>
    private bool _picked = false;

	// Use this for initialization
	void Start () 
    {
        _picked = false;
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (_exploding)
        {
            _accumTime += Time.deltaTime;
            // Deactivating the parent and its children stops this Update as well, which ends the
            // fade.
            if (_accumTime > 0.6f)
            {
                _exploding = false;
                gameObject.transform.parent.gameObject.SetActiveRecursively(false);
            }
        }
        if(_picked)
        {
               for(int it = 0; it < objToFadeOnPick.Length; it++)
               {
               	GameObject currentObject = objToFadeOnPick[it];
               	
               	  Color currentColor = currentObject.renderer.material.GetColor("_TintColor");
               	
               	        // Alpha drops by 0.25 per second, so in the 0.6 seconds before
               	        // deactivation a tint alpha of 1.0 falls to about 0.85.
               	        currentColor[3] -= Time.deltaTime * 0.25f;
               	  
               	  currentObject.renderer.material.SetColor("_TintColor", currentColor);
               }
        }
	}
	
	void OnTriggerEnter(Collider c)
	{
	     if (_picked)
            return;
	     
    	if (c.gameObject.tag == "Player")
        {
            switch (itemType)
            {
                case ItemType.ITM_SIMPLE:
                    // The simple item plays its sound at the parent's position; the other types
                    // use this object's local position.
                    SoundManager.PlaySound(gameObject.transform.parent.position, SndId.SND_PICK_ITEM);                 
                    ScoreManager.AddSmallCrystal();
                    break;
                case ItemType.ITM_SUPER:
                    SoundManager.PlaySound(transform.localPosition, SndId.SND_PICK_RED_CRYSTAL);
                    ScoreManager.AddLargeCrystal();
                    break;
                case ItemType.ITM_PLATINUM_BRICK:
                    ScoreManager.SetBrickTaken();
                    SoundManager.PlaySound(transform.localPosition, SndId.SND_BLUE_CRYSTAL_PICK);
                    break;
            }
            if(objsToDisableOnPick != null)
            {
                for (int i = 0; i < objsToDisableOnPick.Length; i++)
                {
                    objsToDisableOnPick[i].renderer.enabled = false;
                }
            }
            if (shinePSPrefab != null)
            {
                  GameObject shinePS = Instantiate(shinePSPrefab, transform.position, Quaternion.Euler(Vector3.zero)) as GameObject;        
                  // Parenting the effect to the item means it is switched off along with the
                  // item's parent.
                  shinePS.transform.parent = transform;
            }
		    _accumTime = 0;
            _exploding = true;
            _picked = true;
            
		    // The HUD is updated only when GuiMaster and its TopHud exist, and it receives the
		    // running total after this pickup has been counted.
		    if (GuiMaster.instance != null && GuiMaster.instance.TopHud)
		    {
		         GuiMaster.instance.TopHud.showItems(); 
		         GuiMaster.instance.TopHud.itemPickUp( ScoreManager.GetTotalItemsHudScore() );
			}
        }
	}
}
