/*
 * Runs a sequence of IStage objects one after another. Start casts each SwitchStages entry to
 * IStage, so every entry must implement it. Play begins the current stage. Update then calls
 * operate until that stage reports finished, ends it and begins the next one, wrapping to 0 when
 * loop is set and stopping otherwise.
 */
using UnityEngine;

public class Switcher : MonoBehaviour
{
		public Object[] SwitchStages;
		private IStage[] stages;
		public bool loop;
		public uint currentStage;
		private bool isPlaying = false;

		void Start ()
		{
				stages = new IStage[SwitchStages.Length];

				for (int i = 0; i < SwitchStages.Length; i++) {
						stages [i] = (IStage)SwitchStages [i];
				}
		}


		void Update ()
		{
				if (isPlaying) {
						//Ejecuta la etapa
						if (stages [currentStage].isFinished) {
								stages [currentStage].end ();
								currentStage++;

								if (currentStage == stages.Length) {
										if (loop) {
												currentStage = 0;
												stages [currentStage].begin ();
										} else {
												this.End ();
										}
								} else {
										stages [currentStage].begin ();
								}
						} else {
								stages [currentStage].operate ();
						}
				}
		}
	
		public void Play ()
		{
				isPlaying = true;
				stages [currentStage].begin ();
		}
	
		/// <summary>
		/// Stop and End only clear the playing flag, so currentStage keeps its value.
		/// </summary>
		public void Stop ()
		{
				isPlaying = false;			
		}
	
		public void End ()
		{
				isPlaying = false;
		}
}
