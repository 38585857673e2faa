using UnityEngine;

public class SwitcherTriggerActivator : MonoBehaviour {

	public Switcher switcher;
	public Collider trigger;
	
	/// <summary>
	/// Fires once: the collider and this component are both destroyed, so later entries are
	/// ignored.
	/// </summary>
	void OnTriggerEnter(Collider other) {	
		if (other.gameObject.tag == "Player") {
			
			//Eliminamos el trigger, ya que es estatico
			Destroy(trigger);
			
			//Activamos el switcher
			switcher.Play();
			
			//Por ultimo eliminamos el SwitchHandler
			Destroy(this);
		}
	}
}
