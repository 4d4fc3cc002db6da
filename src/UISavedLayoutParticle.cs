/*
 * Keeps a portrait and a landscape data set for a particle system and picks one as
 * currentParticles on each layout change. The ParticleSystem is cached in Awake after base setup.
 * saveNow fills a data set from the current local transform.
 */
using UnityEngine;

[AddComponentMenu("UISavedLayouts/UI Saved Layout Particle System")]
[ExecuteInEditMode]
[RequireComponent(typeof(ParticleSystem))]
public class UISavedLayoutParticle : UISavedLayout {
	
	private UISavedLayoutParticleData currentParticles;
	
	public UISavedLayoutParticleData portraitParticles;
	public UISavedLayoutParticleData landscapeParticles;
	
	public bool resetParticlesOnChange;
	
	private ParticleSystem particles;
	
	[System.Serializable]
	public class UISavedLayoutParticleData
	{
		public bool saveNow;
		public Vector3 position;
		public Vector3 rotation;
		/// <summary>
		/// Scale defaults to one rather than zero.
		/// </summary>
		public Vector3 scale = new Vector3(1f, 1f, 1f);
		public Vector3 velocityOverLifetimeRandomMin;
		public Vector3 velocityOverLifetimeRandomMax;
	}

	protected override void Awake()
	{
		base.Awake();

		particles = GetComponent<ParticleSystem>();
	}
		
	void Update () {
	}
	
	protected override void Reposition(UISavedLayoutType layout)
	{
		base.Reposition(layout);
		
		if (layout == UISavedLayoutType.Portrait)
		{
			currentParticles = portraitParticles;
		}
		else // Landscape
		{
			currentParticles = landscapeParticles;
		}
	}
	
	private void saveNow(UISavedLayoutParticleData layoutParticle)
	{
		// Clears the flag and stores local position, rotation as Euler angles and scale. The
		// velocity fields are left untouched.
		layoutParticle.saveNow = false;
		
		layoutParticle.position = transform.localPosition;
		layoutParticle.rotation = transform.localRotation.eulerAngles;
		layoutParticle.scale = transform.localScale;
	}
	
}
