// Part of the plain stand-in for the Unity engine: ParticleSystem (it holds values; no particles are made).
using System;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		double startedAt = -1;
		bool paused;

		public bool playOnAwake { get; set; } = true;
		public bool loop { get; set; } = true;
		public float duration { get; set; } = 5f;
		public float emissionRate { get; set; } = 10f;
		public bool enableEmission { get; set; } = true;
		public float gravityModifier { get; set; }
		public Color startColor { get; set; } = Color.white;
		public float startDelay { get; set; }
		public float startSize { get; set; } = 1f;
		public float startSpeed { get; set; } = 5f;
		public float startLifetime { get; set; } = 5f;
		public float startRotation { get; set; }
		public float playbackSpeed { get; set; } = 1f;
		public int maxParticles { get; set; } = 1000;
		public uint randomSeed { get; set; }
		public float time { get { return isPlaying ? (float)(Time.now - startedAt) : 0f; } set { } }
		public int particleCount { get { return 0; } }
		public bool isPlaying { get { return startedAt >= 0 && !paused && (loop || Time.now < startedAt + startDelay + duration); } }
		public bool isStopped { get { return startedAt < 0; } }
		public bool isPaused { get { return paused; } }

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
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren) { paused = true; }
		public void Clear() { }
		public void Clear(bool withChildren) { }
		public void Emit(int count) { }
		public void Simulate(float t) { }
		public bool IsAlive() { return IsAlive(true); }
		public bool IsAlive(bool withChildren) { return isPlaying; }
	}

	public enum ParticleSystemRenderMode { Billboard = 0, Stretch = 1, HorizontalBillboard = 2, VerticalBillboard = 3, Mesh = 4 }

	public class ParticleSystemRenderer : Renderer
	{
		public ParticleSystemRenderMode renderMode { get; set; }
		public Mesh mesh { get; set; }
		public float lengthScale { get; set; } = 2f;
		public float velocityScale { get; set; }
		public float maxParticleSize { get; set; } = 0.5f;
	}
}
