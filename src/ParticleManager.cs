using UnityEngine;

/// <summary>
/// Fixed pools of five spark and five smoke emitters; the last Awake instance serves all static
/// calls.
/// </summary>
public class ParticleManager : MonoBehaviour {
	public const int SPARK_PS_COUNT = 5;
	public const int SMOKE_PS_COUNT = 5;
	
	public GameObject sparks;
	public GameObject smoke;
	public enum ParticleType
	{
		SPARKS,
		SMOKE
	};

	private static ParticleManager _instance;
	
	private Particle[] sparksObjs;
	private Particle[] smokeObjs;

	void Awake()
	{
		_instance = this;		
		sparksObjs = new Particle[SPARK_PS_COUNT];
		for(int i =0; i < SPARK_PS_COUNT; i++) {
			sparksObjs[i] = new Particle((GameObject)Instantiate(sparks));
		}
		
		smokeObjs = new Particle[SMOKE_PS_COUNT];
		for(int i =0; i < SMOKE_PS_COUNT; i++) {
			smokeObjs[i] = new Particle((GameObject)Instantiate(smoke));
		}

	}
	
	void Update()
	{
		for(int i =0; i < SPARK_PS_COUNT; i++) {
			if(sparksObjs[i].active) sparksObjs[i].Update();
		}		

		for(int i =0; i < SMOKE_PS_COUNT; i++) {
			if(smokeObjs[i].active) smokeObjs[i].Update();
		}		
	}

	/// <summary>
	/// Sparks default to 2 seconds, smoke to 20.
	/// </summary>
	public static Particle EmitSparks(Vector3 pos, Transform attachToTransform)
	{
		return EmitSparks(pos,attachToTransform,2.0f);
	}

	public static Particle EmitSparks(Vector3 pos, Transform attachToTransform, float lifeTime)
	{
		for(int i = 0; i < SPARK_PS_COUNT; i++) {
			if(!_instance.sparksObjs[i].active) {
				_instance.sparksObjs[i].Emit(pos,attachToTransform,lifeTime);
				return _instance.sparksObjs[i];
			}
		}
		//If we reached this point, we are overusing it... Override the least index, since it will 
		//be the longest one alive
		_instance.sparksObjs[0].Emit(pos,attachToTransform,2.0f);	
		return _instance.sparksObjs[0];
	}

	public static Particle EmitSmoke(Vector3 pos, Transform attachToTransform)
	{
		return EmitSmoke(pos,attachToTransform,20.0f);
	}
	public static Particle EmitSmoke(Vector3 pos, Transform attachToTransform, float lifeTime)
	{
		for(int i = 0; i < SMOKE_PS_COUNT; i++) {
			if(!_instance.smokeObjs[i].active) {
				_instance.smokeObjs[i].Emit(pos,attachToTransform,lifeTime);
				return _instance.smokeObjs[i];
			}
		}
		//If we reached this point, we are overusing it... Override the least index, since it will 
		//be the longest one alive
		_instance.smokeObjs[0].Emit(pos,attachToTransform,lifeTime);	
		return _instance.smokeObjs[0];
	}
}
