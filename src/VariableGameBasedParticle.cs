/*
 * Restyles this object's particle system at Start to match the store's currency theme. 2D uses the
 * theme's 2D material. 3D switches the renderer to mesh mode with the theme's mesh and 3D
 * material.
 */
using UnityEngine;

public class VariableGameBasedParticle : MonoBehaviour
{
	public enum E_PARTICLE_TYPE
	{
		_2D,
		_3D
	}
	
	public E_PARTICLE_TYPE particleType;
	
	public bool affectParticleGravity;
	public float coinGravity;
	public float cashGravity;
	
	void Start () 
	{
		ParticleSystem particles = transform.GetComponent<ParticleSystem>();		
		
		
		switch(particleType)
		{
		case(E_PARTICLE_TYPE._2D):
			particles.renderer.sharedMaterial = App.StoreConfig.CurrencyTheme.GetParticleMaterial2D();		
			break;
		case(E_PARTICLE_TYPE._3D):
			ParticleSystemRenderer particleRenderer = transform.GetComponent<ParticleSystemRenderer>();
			particleRenderer.renderMode = ParticleSystemRenderMode.Mesh;
			particleRenderer.mesh = App.StoreConfig.CurrencyTheme.GetParticleMesh();
			particles.renderer.sharedMaterial = App.StoreConfig.CurrencyTheme.GetParticleMaterial3D();
			break;
		}
		
		

		// When enabled, credit, coin, chip and gold chip currencies use coinGravity and cash uses
		// cashGravity; any other currency type leaves the gravity modifier unchanged.
		if(affectParticleGravity)
		{
			switch(App.StoreConfig.CurrencyTheme.mainCurrencyType)
			{
			case(StoreCurrencySprites.Credits):
			case(StoreCurrencySprites.Coins):
			case(StoreCurrencySprites.Chips):
			case(StoreCurrencySprites.GoldChips):
				particles.gravityModifier = coinGravity;
				break;
			case(StoreCurrencySprites.Cash):
				particles.gravityModifier = cashGravity;
				break;
			}			
		}	
	}
}
