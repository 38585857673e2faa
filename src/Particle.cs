/*
 * Wraps one pooled particle object: Emit places, activates and starts it, Update keeps it on an
 * optional followed transform and deactivates it once its lifetime passes, and Destroy returns it
 * to the inactive state for reuse.
 */
using UnityEngine;

public class Particle {
	private const float DEF_LIFE_TIME = 0.8f;	//Default lifetime
	private float	  _accumTime;
	private GameObject _go;
	private Transform _attachToTransform;
	private float	  _lifeTime;
	
	public bool active;
	
	public Particle(GameObject particleGO)
	{
		_accumTime = 0;
		_go = particleGO;
		_go.active = false;
		_lifeTime = DEF_LIFE_TIME;
		active = false;
	}
	
	public void Update()
	{
		if(active) {
			if(_attachToTransform != null) 
				_go.transform.position = _attachToTransform.position;
				
			_accumTime += Time.deltaTime;
			
			if(_accumTime > _lifeTime ) 
				Destroy();
		}
	}
	
	public void Destroy()
	{
		_go.active = false;	
		active = false;
	}
	
	public void StopEmit()
	{
		// Lifetime becomes 5 seconds counted from the last Emit, since the elapsed time is not
		// reset, so after emission stops the object stays active until then.
		_lifeTime = 5f;
		_go.particleEmitter.emit = false;
	}

	public void Emit(Vector3 pos)
	{
		Emit(pos,null,DEF_LIFE_TIME);
	}
	
	public void Emit(Vector3 pos, Transform attachToTransform)
	{
		Emit(pos,attachToTransform,DEF_LIFE_TIME);
	}
	
	public void Emit(Vector3 pos, Transform attachToTransform, float lifeTime)
	{
		_go.transform.position = pos;
		_go.active = true;
		_go.particleEmitter.emit = true;
		_go.particleEmitter.Emit();
		_attachToTransform = attachToTransform;
		_lifeTime = lifeTime;
		active = true;
		_accumTime = 0;
	}
	
	public GameObject go 
	{
		get { return _go; } 
	}
}
