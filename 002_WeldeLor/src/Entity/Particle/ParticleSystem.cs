/*
 * Keeps a list of particles for an entity. While the entity is active, each update asks the
 * OnCreateParticle callback for new batches, appends them, advances every particle and drops those
 * whose LifeSpan has run out. While it is visible, each draw renders the surviving particles in
 * list order. Without a callback, the system only ages out and draws what ParticleList already
 * holds.
 */
using WeldeLor.Utilities.List;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace WeldeLor.Entity.Particle
{
    public class ParticleSystem : Entity
    {
        // Constants
        const int ParticlesDefaultCapacity = 4;
        /// <summary>
        /// Number of callback batches appended on each active update; a callback that adds 2
        /// particles puts 20 new ones into the list every frame.
        /// </summary>
        const int ParticleCount = 10;

        // Fields
        SmartList<Particle> particleList;

        // Constructors
        public ParticleSystem()
        {
            this.particleList = new SmartList<Particle>(ParticlesDefaultCapacity);
        }

        public ParticleSystem(float positionX, float positionY)
        {
            this.EmitterPosition = new Vector2(positionX, positionY);
            this.particleList = new SmartList<Particle>(ParticlesDefaultCapacity);
        }
        public ParticleSystem(Vector2 position)
        {
            this.EmitterPosition = position;
            this.particleList = new SmartList<Particle>(ParticlesDefaultCapacity);
        }

        // Properties
        public SmartList<Particle> ParticleList { get { return particleList; } }
        public Vector2 EmitterPosition { get; set; }
        /// <summary>
        /// Receives a fresh empty list from ParticleEffects and fills it with one batch; it never
        /// sees earlier batches or the live particle list.
        /// </summary>
        public Action<SmartList<Particle>> OnCreateParticle { get; set; }                                     // Delegates

        // Methods
        protected override void OnManagedUpdate(GameTime gameTime)
        {
            if (this.IsActive)
            {
                // The test itself runs the callback and throws that list away, so an active frame
                // calls OnCreateParticle ParticleCount + 1 times in all.
                if (ParticleEffects() != null)
                {
                    for (int i = 0; i < ParticleCount; i++)
                    {
                        foreach (Particle p in ParticleEffects())
                        {
                            this.particleList.Add(p);
                        }
                    }
                }
                for (int i = 0; i < this.particleList.Count; i++)
                {
                    this.particleList[i].OnUpdate(gameTime);
                    // A particle is disposed and removed in the same update that brings LifeSpan
                    // to zero or below, so the following draw never sees it.
                    if (this.particleList[i].LifeSpan <= 0.0f)
                    {
                        this.particleList[i].Dispose();
                        this.particleList.RemoveAt(i);
                        // Stepping back re-checks slot i, which now holds the next particle;
                        // removing index 2 of five moves the old index 3 into slot 2, and that
                        // particle is updated next.
                        i--;
                    }
                }
            }
            // Runs whether or not the system is active, so the base entity update always happens
            // after the particle work.
            base.OnManagedUpdate(gameTime);
        }

        protected override void OnManagedDraw(SpriteBatch spriteBatch)
        {
            if (this.IsVisible)
            {
                for (int i = 0; i < this.particleList.Count; i++)
                {
                    this.particleList[i].OnDraw(spriteBatch);
                }
            }
            base.OnManagedDraw(spriteBatch);
        }

        SmartList<Particle> ParticleEffects()
        {
            if (OnCreateParticle == null)
            {
                return null;
            }
            SmartList<Particle> particles = new SmartList<Particle>(ParticlesDefaultCapacity);
            OnCreateParticle(particles);
            return particles;
        }
    }
}
