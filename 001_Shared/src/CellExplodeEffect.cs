/*
 * Makes a burst of tinted white particles at the emitter. Initialize installs the factory that
 * builds each particle, and every update checks the particle count before the base system runs.
 */
using System;
using Microsoft.Xna.Framework;
using WeldeLor.Entity.Particle;
using WeldeLor.Entity.Modifier;
using WeldeLor.Utilities.Display;
using WeldeLor.Utilities.List;
using WeldeLor.Utilities.Math;

namespace Shared
{
	public class CellExplodeEffect : ParticleSystem
	{
		private Color particleColor;

		public CellExplodeEffect ()
		{
			// The parameterless constructor leaves particleColor at the default Color value.
			Initialize ();
		}

		public CellExplodeEffect (Color particleColor, float positionX, float positionY) : base (positionX, positionY)
		{
			this.particleColor = particleColor;
			Initialize ();
		}

		/// <summary>
		/// Sets up how the particles of the effect are created.
		/// </summary>
		private void Initialize ()
		{	
			// The factory captures this one Random, so every particle of this effect draws from
			// the same sequence.
			var random = new Random ();
			OnCreateParticle = (particles) => {				
				var defaultParticle = new Particle
				{
					Texture = ResourceManager.Instance.WhiteParticle,
					Position = EmitterPosition,
					Color = particleColor,
					Rotation = 0f,
					Scale = 0.3f,
					Velocity = new Vector2(Resolution.ScaledWidth(random.NextFloat(-3, 3)), Resolution.ScaledHeight(random.NextFloat(-3, 3))),
					RotationVelocity = 0f,
					LifeSpan = random.NextFloat(1, 2)
				};			
				// Shrinks each particle from its 0.3 scale to 0 over its own lifespan, which is
				// drawn between 1 and 2.
				var scaleModifier = new ScaleModifier (defaultParticle.LifeSpan, defaultParticle.Scale, 0f);
				defaultParticle.RegisterEntityModifier(scaleModifier);
				particles.Add(defaultParticle);
			};		
		}

		protected override void OnManagedUpdate (GameTime gameTime)
		{
			// Once 150 or more particles are listed, the factory is cleared, and nothing in this
			// class sets it again.
			if (ParticleList.Count >= 150) {
				OnCreateParticle = null;
			}
			base.OnManagedUpdate (gameTime);
		}
	}
}
