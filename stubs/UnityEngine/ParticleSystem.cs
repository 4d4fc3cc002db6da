// Part of the plain stand-in for the Unity engine: ParticleSystem (it holds values; no particles are made).
using System;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		double startedAt = -1;
		bool paused;

		public bool loop { get; set; } = true;
		public float duration { get; set; } = 5f;
		public float emissionRate { get; set; } = 10f;
		public bool enableEmission { get; set; } = true;
		public float gravityModifier { get; set; }
		public Color startColor { get; set; } = Color.white;
		public float startDelay { get; set; }
		/// <summary>
		/// Always 0 here, as no particle is made; Unity counts live particles.
		/// </summary>
		public int particleCount { get { return 0; } }
		public bool isPlaying { get { return startedAt >= 0 && !paused && (loop || Time.now < startedAt + startDelay + duration); } }

		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			if (startedAt < 0 || !isPlaying) startedAt = Time.now;
			paused = false;
			if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) if (p != this) p.Play(false);
		}
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren)
		{
			startedAt = -1;
			if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) p.Stop(false);
		}
		public void Clear() { }
		public void Emit(int count) { }
		public bool IsAlive() { return IsAlive(true); }
		/// <summary>
		/// Just isPlaying; Unity stays alive after Stop while particles remain.
		/// </summary>
		public bool IsAlive(bool withChildren) { return isPlaying; }
	}

	public enum ParticleSystemRenderMode { Billboard = 0, Stretch = 1, HorizontalBillboard = 2, VerticalBillboard = 3, Mesh = 4 }

	public class ParticleSystemRenderer : Renderer
	{
		public ParticleSystemRenderMode renderMode { get; set; }
		public Mesh mesh { get; set; }
	}
}
