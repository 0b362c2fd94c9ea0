/*
 * Declares the contract for a scene object that can be updated, drawn, touched and disposed, since
 * it extends all four of those interfaces. It groups settable visibility and activity flags,
 * identification numbers, a parent link, transform values, colour channels, three rectangles and
 * an untyped data slot. It then declares methods that manage child entities, update and draw
 * handlers and entity modifiers, plus a collision test against another entity. Because an IEntity
 * is itself an IUpdateHandler and IDrawHandler, one entity can be registered in another entity's
 * handler lists.
 */
using System;

using WeldeLor.Engine.Handler;
using WeldeLor.Entity.Modifier;
using WeldeLor.Entity.Scene;

using Microsoft.Xna.Framework;

namespace WeldeLor.Entity
{
    public interface IEntity : IUpdateHandler, IDrawHandler, ITouchArea, IDisposable
    {
        #region Properties

        #region State Properties

        bool IsVisible { get; set; }

        bool IsActive { get; set; }

        bool IsChildrenVisible { get; set; }

        bool IsChildrenActive { get; set; }

        #endregion

        #region Identification Properties

        int Id { get; set; }

        int Index { get; set; }

        #endregion

        #region Hierarchy Properties

        bool HasParent { get; }

        IEntity Parent { get; set; }

        /// <summary>
        /// Read-only, unlike the settable Parent above it.
        /// </summary>
        IEntity Root { get; }

        #endregion

        #region Transformation Properties

        float PositionX { get; set; }

        float PositionY { get; set; }

        Vector2 Position { get; set; }

        float Width { get; set; }

        float Height { get; set; }

        Vector2 Size { get; set; }

        float SourceX { get; set; }

        float SourceY { get; set; }

        Vector2 Source { get; set; }

        float OriginX { get; set; }

        float OriginY { get; set; }

        Vector2 Origin { get; set; }

        /// <summary>
        /// IsRotated and IsScaled are get-only flags, while Rotation and Scale beside them are
        /// settable values.
        /// </summary>
        bool IsRotated { get; }

        float Rotation { get; set; }

        bool IsScaled { get; }

        float Scale { get; set; }

        #endregion

        #region Color Properties

        float Red { get; set; }

        float Green { get; set; }

        float Blue { get; set; }

        float Alpha { get; set; }

        Color Color { get; set; }

        #endregion

        #region Rectangle Properties

        /// <summary>
        /// All three rectangles are get-only, so callers can read them but cannot assign them
        /// through this interface.
        /// </summary>
        Rectangle SourceRectangle { get; }

        Rectangle DestinationRectangle { get; }

        Rectangle CollisionRectangle { get; }

        #endregion

        #region Entity Data Properties

        /// <summary>
        /// Typed as object, so any value can be attached and a reader must cast it back to its own
        /// type.
        /// </summary>
        object EntityData { get; set; }

        #endregion
        #endregion

        #region Hierarchy Management

        void AttachChild(IEntity entity);

        int ChildCount();

        IEntity FindChildById(int id);

        IEntity FindChildByIndex(int index);

        IEntity FirstChild();

        IEntity LastChild();

        bool DetachSelf();

        bool DetachChild(IEntity entity);

        void DetachChildren();

        #endregion

        #region Handler Management

        #region Update Handler Management

        /// <summary>
        /// Accepts any IUpdateHandler, including another IEntity or an IEntityModifier, since both
        /// extend that interface; unregistering returns a bool while registering returns nothing.
        /// </summary>
        void RegisterUpdateHandler(IUpdateHandler updateHandler);

        bool UnregisterUpdateHandler(IUpdateHandler updateHandler);

        int UpdateHandlerCount();

        void ClearUpdateHandlers();

        #endregion

        #region Draw Handler Management
        void RegisterDrawHandler(IDrawHandler drawHandler);

        bool UnregisterDrawHandler(IDrawHandler drawHandler);

        int DrawHandlerCount();

        void ClearDrawHandlers();

        #endregion

        #endregion

        #region Modifier Management

        void RegisterEntityModifier(IEntityModifier entityModifier);

        bool UnregisterEntityModifier(IEntityModifier entityModifier);

        int EntityModifierCount();

        void ResetEntityModifiers();

        void ClearEntityModifiers();

        #endregion

        #region Collision Methods

        /// <summary>
        /// Takes the other entity as a whole, so an implementation can read any of its members,
        /// such as CollisionRectangle.
        /// </summary>
        bool CollidesWith(IEntity otherEntity);
        #endregion
    }
}
