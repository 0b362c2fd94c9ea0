/*
 * Declares an update handler that acts on an entity through ApplyModifier and signals completion
 * through the IsEffectDone flag and the EffectDone event.
 */
using System;

using WeldeLor.Engine.Handler;

namespace WeldeLor.Entity.Modifier
{
    public interface IEntityModifier : IUpdateHandler
    {
        #region Events

        event EventHandler EffectDone;
        #endregion

        #region Properties

        bool IsEffectDone { get; }
        #endregion

        #region Modifier Methods

        void ApplyModifier(IEntity entity);

        #endregion
    }
}
