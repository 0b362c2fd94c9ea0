/*
 * Implements a scene-graph node that stores transform and colour values, holds an optional list of
 * children, and passes each frame's update and draw calls to its own handlers, modifiers and
 * children. OnUpdate and OnDraw are gated by the active and visible flags. OnManagedUpdate then
 * runs update handlers, then modifiers, then children in list order. OnManagedDraw runs draw
 * handlers before children. The child, handler and modifier lists are created on first use, and
 * the Clear methods set the handler and modifier lists back to null, so every member checks for
 * null before touching a list. Touches arrive through OnAreaTouch, and Dispose clears handlers and
 * modifiers only once.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using WeldeLor.Engine.Handler;
using WeldeLor.Entity.Scene;
using WeldeLor.Entity.Modifier;
using WeldeLor.Utilities.List;
using WeldeLor.Utilities.Collision;
using WeldeLor.Utilities.Display;

namespace WeldeLor.Entity
{
	/// <summary>
	/// Entity.
	/// </summary>
	public class Entity : IEntity, IUpdateHandler, IDrawHandler, ITouchArea, IDisposable
	{

		#region Internal Constants

		// Entity.
		private const int IdDefault = -1;
		/// <summary>
		/// Id and Index both start at -1. Because Id keeps that value until it is set,
		/// FindChildById(-1) returns the child nearest the end of the list that was never given an
		/// id. Index only becomes non-negative once AttachChild assigns it.
		/// </summary>
		private const int IndexDefault = -1;
		/// <summary>
		/// These are fractions of the unscaled size used when an origin is derived on first read.
		/// With 0.5, an entity 64 wide gets originX 32, its horizontal centre.
		/// </summary>
		private const float OriginCenterXDefault = 0.5f;
		private const float OriginCenterYDefault = 0.5f;
		private const float RotationDefault = 0.0f;
		/// <summary>
		/// A scale of 1 means unscaled. The Width and Height getters multiply by scale, and
		/// IsScaled compares against this value exactly.
		/// </summary>
		private const float ScaleDefault = 1.0f;

		// Children
		private const int ChildrenDefaultCapacity = 4;

		// Handler
		private const int UpdateHandlersDefaultCapacity = 4;
		/// <summary>
		/// These capacities are passed to each list's constructor when that list is first created.
		/// </summary>
		private const int DrawHandlersDefaultCapacity = 4;

		// Modifier
		private const int EntityModifiersDefaultCapacity = 4;

		#endregion

		/// <summary>
		/// Occurs when area touch.
		/// </summary>
		public event EventHandler AreaTouch;

		#region Internal Variables

		// Entity.
		private IEntity parent;

		// Entity - Visibility, Active.
		private bool isVisible = true;
		/// <summary>
		/// isVisible gates OnDraw, and isActive gates both OnUpdate and OnAreaTouch. Reset sets all
		/// four flags back to true.
		/// </summary>
		private bool isActive = true;
		private bool isChildrenVisible = true;
		/// <summary>
		/// The children flags only skip the child loops in OnManagedUpdate and OnManagedDraw. The
		/// entity's own handlers and modifiers still run while they are false.
		/// </summary>
		private bool isChildrenActive = true;

		// Entity - Identifier
		private int id = IdDefault;
		private int index = IndexDefault;

		// Transformation - Position.
		private float positionX;
		/// <summary>
		/// CollisionRectangle treats the position as the centre of the box by subtracting half the
		/// destination size from it.
		/// </summary>
		private float positionY;

		// Transformation - Dimension.
		private float width;
		/// <summary>
		/// Width and height are stored unscaled. The Width and Height getters return them
		/// multiplied by scale, while Size, SourceRectangle and the origin default read the raw
		/// values.
		/// </summary>
		private float height;

		// Transformation - Source.
		private float sourceX;
		/// <summary>
		/// The source offset, combined with the unscaled size, forms SourceRectangle.
		/// </summary>
		private float sourceY;

		// Transformation - Origin.
		private float originX = float.NaN;
		/// <summary>
		/// NaN marks an origin that was never set. The first read of OriginX or OriginY replaces it
		/// with half the unscaled size at that moment and keeps that result, so later size changes
		/// do not move the origin unless it is set again.
		/// </summary>
		private float originY = float.NaN;

		// Transformation - Rotation.
		private float rotation = RotationDefault;

		// Transformation - Scale.
		private float scale = ScaleDefault;

		// Transformation - Color.
		private Color color = Color.White;

		// Data.
		private object entityData;

		// Disposable.
		protected bool wasDisposed;

		// Children.
		protected SmartList<IEntity> children;

		// Update Handler.
		private UpdateHandlerList updateHandlerList;

		// Draw Handler.
		private DrawHandlerList drawHandlerList;

		// Entity Modifier.
		private EntityModifierList entityModifierList;

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="Entity"/> class.
		/// </summary>
		public Entity ()
		{
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="Entity"/> class.
		/// </summary>
		/// <param name="positionX">Position x.</param>
		/// <param name="positionY">Position y.</param>
		public Entity (float positionX, float positionY)
		{
			// Width and height stay 0 here, so a default origin read before any size is assigned
			// is cached as 0.
			this.positionX = positionX;
			this.positionY = positionY;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Entity"/> class.
		/// </summary>
		/// <param name="positionX">Position x.</param>
		/// <param name="positionY">Position y.</param>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
		public Entity (float positionX, float positionY, float width, float height)
		{
			this.positionX = positionX;
			this.positionY = positionY;
			this.width = width;
			this.height = height;
		}

		#endregion

		#region IEntity Implementations
	
		/// <summary>
		/// Gets or sets a value indicating whether this instance is visible.
		/// </summary>
		/// <value><c>true</c> if this instance is visible; otherwise, <c>false</c>.</value>
		public bool IsVisible {
			get {
				return isVisible;
			}
			set {
				isVisible = value;
			}
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether this instance is active.
		/// </summary>
		/// <value><c>true</c> if this instance is active; otherwise, <c>false</c>.</value>
		public bool IsActive {
			get {
				return isActive;
			}
			set {
				isActive = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is children visible.
		/// </summary>
		/// <value><c>true</c> if this instance is children visible; otherwise, <c>false</c>.</value>
		public bool IsChildrenVisible {
			get {
				return isChildrenVisible;
			}
			set {
				isChildrenVisible = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is children active.
		/// </summary>
		/// <value><c>true</c> if this instance is children active; otherwise, <c>false</c>.</value>
		public bool IsChildrenActive {
			get {
				return isChildrenActive;
			}
			set {
				isChildrenActive = value;
			}
		}

		
		/// <summary>
		/// Gets or sets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		public int Id {
			get {
				return id;
			}
			set {
				id = value;
			}
		}

		/// <summary>
		/// Gets or sets the index.
		/// </summary>
		/// <value>The index.</value>
		public int Index {
			get {
				return index;
			}
			set {
				index = value;
			}
		}
		
		
		/// <summary>
		/// Gets a value indicating whether this instance has parent.
		/// </summary>
		/// <value><c>true</c> if this instance has parent; otherwise, <c>false</c>.</value>
		public bool HasParent {
			get {
				return !(parent == null);
			}
		}
		
		/// <summary>
		/// Gets or sets the parent.
		/// </summary>
		/// <value>The parent.</value>
		public IEntity Parent {
			get {
				return parent;
			}
			set {
				parent = value;
			}
		}
		
		/// <summary>
		/// Gets the root.
		/// </summary>
		/// <value>The root.</value>
		public IEntity Root {
			get {
				// Walks Parent links upward until it reaches an entity whose HasParent is false.
				// An entity without a parent is its own root. The chain must end, because the loop
				// has no other exit.
				IEntity rootEntity = this;
				
				while (rootEntity.HasParent) {
					rootEntity = rootEntity.Parent;
				}
				
				return rootEntity;
			}
		}
	
		
		/// <summary>
		/// Gets or sets the position x.
		/// </summary>
		/// <value>The position x.</value>
		public float PositionX {
			get {
				return positionX;
			}
			set {
				positionX = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the position y.
		/// </summary>
		/// <value>The position y.</value>
		public float PositionY {
			get {
				return positionY;
			}
			set {
				positionY = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the position.
		/// </summary>
		/// <value>The position.</value>
		public Vector2 Position {
			get {
				return new Vector2(positionX, positionY);
			}
			set {
				positionX = value.X;
				positionY = value.Y;
			}
		}
	
		
		/// <summary>
		/// Gets or sets the width.
		/// </summary>
		/// <value>The width.</value>
		public float Width {
			get {
				// The setter stores its value as the unscaled width, so reading it back gives
				// value times scale. For example, setting 40 with scale 1.5 reads back as 60.
				return width * scale;
			}
			set {
				width = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the height.
		/// </summary>
		/// <value>The height.</value>
		public float Height {
			get {
				return height * scale;
			}
			set {
				height = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the size.
		/// </summary>
		/// <value>The size.</value>
		public Vector2 Size {
			get {
				// Unlike Width and Height, Size returns the unscaled values. DestinationRectangle
				// passes Size and scale to Resolution.ScaledRectangle as separate arguments.
				return new Vector2(width, height);
			}
			set {
				width = value.X;
				height = value.Y;
			}
		}


		/// <summary>
		/// Gets or sets the source x.
		/// </summary>
		/// <value>The source x.</value>
		public float SourceX {
			get {
				return sourceX;
			}
			set {
				sourceX = value;
			}
		}

		/// <summary>
		/// Gets or sets the source y.
		/// </summary>
		/// <value>The source y.</value>
		public float SourceY {
			get {
				return sourceY;
			}
			set {
				sourceY = value;
			}
		}

		/// <summary>
		/// Gets or sets the source.
		/// </summary>
		/// <value>The source.</value>
		public Vector2 Source {
			get {
				return new Vector2 (sourceX, sourceY);
			}
			set {
				sourceX = value.X;
				sourceY = value.Y;
			}
		}

		
		/// <summary>
		/// Gets or sets the origin x.
		/// </summary>
		/// <value>The origin x.</value>
		public float OriginX {
			get {
				if (float.IsNaN(originX)) {
					originX = width * OriginCenterXDefault;
				}
				return originX;
			}
			set {
				originX = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the origin y.
		/// </summary>
		/// <value>The origin y.</value>
		public float OriginY {
			get {
				if (float.IsNaN(originY)) {
					originY = height * OriginCenterYDefault;
				}
				return originY;
			}
			set {
				originY = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the origin.
		/// </summary>
		/// <value>The origin.</value>
		public Vector2 Origin {
			get {
				// Reads go through the properties rather than the fields, so the lazy default
				// origin is applied here too.
				return new Vector2(OriginX, OriginY);
			}
			set {
				// Both axes are stored through the properties. Passing NaN for a component returns
				// that axis to the lazily derived default.
				OriginX = value.X;
				OriginY = value.Y;
			}
		}


		/// <summary>
		/// Gets a value indicating whether this instance is rotated.
		/// </summary>
		/// <value><c>true</c> if this instance is rotated; otherwise, <c>false</c>.</value>
		public bool IsRotated {
			get {
				// This is an exact float comparison, so any rotation other than 0 counts as
				// rotated, even a value equal to a full turn.
				return !(rotation == RotationDefault);
			}
		}

		/// <summary>
		/// Gets or sets the rotation.
		/// </summary>
		/// <value>The rotation.</value>
		public float Rotation {
			get {
				return rotation;
			}
			set {
				rotation = value;
			}
		}
		
		
		/// <summary>
		/// Gets a value indicating whether this instance is scaled.
		/// </summary>
		/// <value><c>true</c> if this instance is scaled; otherwise, <c>false</c>.</value>
		public bool IsScaled {
			get {
				return !(scale == ScaleDefault);
			}
		}

		/// <summary>
		/// Gets or sets the scale.
		/// </summary>
		/// <value>The scale.</value>
		public float Scale {
			get {
				return scale;
			}
			set {
				scale = value;
			}
		}


		/// <summary>
		/// Gets or sets the red.
		/// </summary>
		/// <value>The red.</value>
		public float Red {
			get {
				// Each channel is read from the stored Color struct, from 0 to 255. Each setter below
				// takes the same range, replaces the whole struct and copies the other three channels
				// from the current colour.
				return color.R;
			}
			set {
				color = new Color ((int)value, color.G, color.B, color.A);
			}
		}

		/// <summary>
		/// Gets or sets the green.
		/// </summary>
		/// <value>The green.</value>
		public float Green {
			get {
				return color.G;
			}
			set {
				color = new Color (color.R, (int)value, color.B, color.A);
			}
		}

		/// <summary>
		/// Gets or sets the blue.
		/// </summary>
		/// <value>The blue.</value>
		public float Blue {
			get {
				return color.B;
			}
			set {
				color = new Color (color.R, color.G, (int)value, color.A);
			}
		}

		/// <summary>
		/// Gets or sets the alpha.
		/// </summary>
		/// <value>The alpha.</value>
		public float Alpha {
			get {
				return color.A;
			}
			set {
				color = new Color (color.R, color.G, color.B, (int)value);
			}
		}

		/// <summary>
		/// Gets or sets the color.
		/// </summary>
		/// <value>The color.</value>
		public Color Color {
			get {
				return color;
			}
			set {
				color = value;
			}
		}


		/// <summary>
		/// Gets the source rectangle.
		/// </summary>
		/// <value>The source rectangle.</value>
		public Rectangle SourceRectangle {
			get {
				// Casting truncates toward zero, so a source of 10.7 and a width of 32.9 give X 10
				// and Width 32.
				return new Rectangle ((int)sourceX, (int)sourceY, (int)width, (int)height);
			}
		}

		/// <summary>
		/// Gets the destination rectangle.
		/// </summary>
		/// <value>The destination rectangle.</value>
		public Rectangle DestinationRectangle {
			get {
				return Resolution.ScaledRectangle (Position, Size, scale);
			}
		}

		/// <summary>
		/// Gets the collision rectangle.
		/// </summary>
		/// <value>The collision rectangle.</value>
		public Rectangle CollisionRectangle {
			get {
				// Centres the box on the position. Every mention of DestinationRectangle
				// recomputes it, and its integer width is halved with integer division. For
				// example, width 25 gives an offset of 12, so positionX 100 gives X 88.
				return new Rectangle((int)(positionX - DestinationRectangle.Width / 2), (int)(positionY - DestinationRectangle.Height / 2), DestinationRectangle.Width, DestinationRectangle.Height);
			}
		}


		/// <summary>
		/// Gets or sets the entity data.
		/// </summary>
		/// <value>The entity data.</value>
		public Object EntityData {
			get {
				return entityData;
			}
			set {
				entityData = value;
			}
		}

		/// <summary>
		/// Gets or sets the on touch action.
		/// </summary>
		/// <value>The on touch action.</value>
		public Action<TouchLocationState, float, float> OnTouch { get; set; }
		
		#endregion
		
		
		#region Children
		
		/// <summary>
		/// Attaches the child.
		/// </summary>
		/// <param name="entity">Entity.</param>
		public void AttachChild (IEntity entity)
		{
			// An entity that already has a parent is ignored without error, so AttachChild never
			// adds an entity that already has a parent. Detach it first to move it.
			if (entity.HasParent) {
				return;
			}

			if (children == null) {
				children = new SmartList<IEntity>(ChildrenDefaultCapacity);
			}

			// Index is the count before adding, so the first child gets 0 and the third gets 2.
			entity.Index = children.Count;
			children.Add(entity);
			// Parent is set only after the entity is in the list.
			entity.Parent = this;
		}
		
		/// <summary>
		/// Childs the count.
		/// </summary>
		/// <returns>The count.</returns>
		public int ChildCount () {
			
			if (children == null) {
				return 0;
			}

			return children.Count;
		}
		
		/// <summary>
		/// Finds the child by identifier.
		/// </summary>
		/// <returns>The by identifier.</returns>
		/// <param name="id">Identifier.</param>
		public IEntity FindChildById (int id) {
			
			if (children == null) {
				return null;
			}

			// The search runs from the end of the list, so when ids repeat, the match nearest the
			// end is returned.
			for (var i = children.Count - 1; i >= 0; i--) {
				if (children[i].Id == id) {
					return children[i];
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// Finds the child by index.
		/// </summary>
		/// <returns>The by index.</returns>
		/// <param name="index">Index.</param>
		public IEntity FindChildByIndex (int index) {
			
			if (children == null) {
				return null;
			}

			// Only the uncreated list is guarded here. The index is passed straight to the list's
			// indexer.
			return children[index];
		}

		/// <summary>
		/// Firsts the child.
		/// </summary>
		/// <returns>The child.</returns>
		public IEntity FirstChild () {

			if (children == null) {
				return null;
			}

			// Only an uncreated list returns null here. An existing list's answer comes from
			// SmartList.First.
			return children.First();
		}

		/// <summary>
		/// Lasts the child.
		/// </summary>
		/// <returns>The child.</returns>
		public IEntity LastChild () {

			if (children == null) {
				return null;
			}

			return children.Last();
		}
		
		/// <summary>
		/// Detachs the self.
		/// </summary>
		/// <returns><c>true</c>, if self was detached, <c>false</c> otherwise.</returns>
		public bool DetachSelf() {
			
			if (parent == null) {
				return false;
			}

			// Delegates to the parent so that the parent's list and this entity's Parent link are
			// updated by a single call. A root returns false.
			return parent.DetachChild (this);
		}
	
		/// <summary>
		/// Detachs the child.
		/// </summary>
		/// <returns><c>true</c>, if child was detached, <c>false</c> otherwise.</returns>
		/// <param name="entity">Entity.</param>
		public bool DetachChild (IEntity entity) {
			
			if (children == null) {
				return false;
			}

			// Parent is cleared only when Remove finds the entity in this list.
			if (!children.Remove (entity)) {
				return false;
			}

			entity.Parent = null;

			return true;
		}

		/// <summary>
		/// Detachs the children.
		/// </summary>
		public void DetachChildren () {
			
			if (children == null) {
				return;
			}

			for (var i = 0; i < children.Count; i++) {
				children[i].Parent = null;
			}

			// Empties the list but keeps the list object, unlike the Clear methods for handlers
			// and modifiers, which also set their list to null.
			children.Clear ();
		}
		
		#endregion


		#region Handler

		/// <summary>
		/// Registers the update handler.
		/// </summary>
		/// <param name="updateHandler">Update handler.</param>
		public void RegisterUpdateHandler (IUpdateHandler updateHandler) {
			
			// The list is created on the first registration, so an entity with no update handlers
			// carries no list.
			if (updateHandlerList == null) {
				updateHandlerList = new UpdateHandlerList(UpdateHandlersDefaultCapacity);
			}

			updateHandlerList.Add (updateHandler);
		}
		
		/// <summary>
		/// Unregisters the update handler.
		/// </summary>
		/// <returns><c>true</c>, if update handler was unregistered, <c>false</c> otherwise.</returns>
		/// <param name="updateHandler">Update handler.</param>
		public bool UnregisterUpdateHandler (IUpdateHandler updateHandler) {

			if (updateHandlerList == null) {
				return false;
			}

			// Returns false either when no handler was ever registered or when the list's Remove
			// returns false.
			return updateHandlerList.Remove (updateHandler);
		}
		
		/// <summary>
		/// Updates the handler count.
		/// </summary>
		/// <returns>The handler count.</returns>
		public int UpdateHandlerCount () {
			
			if (updateHandlerList == null) {
				return 0;
			}

			return updateHandlerList.Count;
		}
		
		/// <summary>
		/// Clears the update handlers.
		/// </summary>
		public void ClearUpdateHandlers () {
			
			if (updateHandlerList == null) {
				return;
			}
			
			// Dropping the list after clearing it makes OnManagedUpdate skip it. The next
			// RegisterUpdateHandler allocates a fresh list.
			updateHandlerList.Clear();
			updateHandlerList = null;
		}
		
		/// <summary>
		/// Registers the draw handler.
		/// </summary>
		/// <param name="drawHandler">Draw handler.</param>
		public void RegisterDrawHandler (IDrawHandler drawHandler) {
			
			// The draw list is created lazily, the same way as the update list. ClearDrawHandlers
			// sets it back to null.
			if (drawHandlerList == null) {
				drawHandlerList = new DrawHandlerList(DrawHandlersDefaultCapacity);
			}
			
			drawHandlerList.Add (drawHandler);
		}
		
		/// <summary>
		/// Unregisters the draw handler.
		/// </summary>
		/// <returns><c>true</c>, if draw handler was unregistered, <c>false</c> otherwise.</returns>
		/// <param name="drawHandler">Draw handler.</param>
		public bool UnregisterDrawHandler (IDrawHandler drawHandler) {

			if (drawHandlerList == null) {
				return false;
			}

			return drawHandlerList.Remove (drawHandler);
		}
		
		/// <summary>
		/// Draws the handler count.
		/// </summary>
		/// <returns>The handler count.</returns>
		public int DrawHandlerCount () {
			
			if (drawHandlerList == null) {
				return 0;
			}

			return drawHandlerList.Count;
		}
		
		/// <summary>
		/// Clears the draw handlers.
		/// </summary>
		public void ClearDrawHandlers () {
			
			if (drawHandlerList == null) {
				return;
			}
			
			drawHandlerList.Clear();
			drawHandlerList = null;
		}

		#endregion

		#region Modifier

		/// <summary>
		/// Registers the entity modifier.
		/// </summary>
		/// <param name="entityModifier">Entity modifier.</param>
		public void RegisterEntityModifier (IEntityModifier entityModifier) {

			if (entityModifierList == null) {
				// Unlike the handler lists, the modifier list receives this entity when it is
				// created, so its modifiers are tied to this owner.
				entityModifierList = new EntityModifierList (this, EntityModifiersDefaultCapacity);
			}

			entityModifierList.Add (entityModifier);
		}

		/// <summary>
		/// Unregisters the entity modifier.
		/// </summary>
		/// <returns><c>true</c>, if entity modifier was unregistered, <c>false</c> otherwise.</returns>
		/// <param name="entityModifier">Entity modifier.</param>
		public bool UnregisterEntityModifier (IEntityModifier entityModifier) {

			if (entityModifierList == null) {
				return false;
			}

			return entityModifierList.Remove (entityModifier);
		}

		/// <summary>
		/// Entities the modifier count.
		/// </summary>
		/// <returns>The modifier count.</returns>
		public int EntityModifierCount () {

			if (entityModifierList == null) {
				return 0;
			}

			return entityModifierList.Count;
		}

		/// <summary>
		/// Resets the entity modifiers.
		/// </summary>
		public void ResetEntityModifiers () {

			if (entityModifierList == null) {
				return;
			}

			// Restarts the registered modifiers but keeps the list, unlike ClearEntityModifiers.
			entityModifierList.Reset ();
		}

		/// <summary>
		/// Clears the entity modifiers.
		/// </summary>
		public void ClearEntityModifiers () {

			if (entityModifierList == null) {
				return;
			}

			entityModifierList.Clear();
			entityModifierList = null;
		}

		#endregion

		#region Collision

		/// <summary>
		/// Collidess the with.
		/// </summary>
		/// <returns><c>true</c>, if with was collidesed, <c>false</c> otherwise.</returns>
		/// <param name="entity">Entity.</param>
		public bool CollidesWith (IEntity entity) {
			// The collision test itself lives in CollisionChecker. This entity is passed as the
			// first argument.
			return CollisionChecker.CheckCollision (this, entity);
		}

		#endregion

		#region IUpdateHandler Implementations

		/// <summary>
		/// Raises the update event.
		/// </summary>
		/// <param name="gameTime">Game time.</param>
		public void OnUpdate (GameTime gameTime) {

			// An inactive entity skips its whole subtree, because children are only updated from
			// OnManagedUpdate.
			if (isActive) {
				OnManagedUpdate (gameTime);
			}
		}

		/// <summary>
		/// Reset this instance.
		/// </summary>
		public void Reset () {

			// Restores the flags, rotation, scale and colour. Position, size, source, origin, id,
			// index and data are left as they are.
			isVisible = true;
			isActive = true;
			isChildrenVisible = true;
			isChildrenActive = true;
			rotation = RotationDefault;
			scale = ScaleDefault;
			color = Color.White;

			ResetEntityModifiers ();

			// Recurses into every child regardless of IsChildrenActive, so a Reset on the root
			// restores the whole tree.
			if (children != null) {
				for (var i = 0; i < children.Count; i++) {
					children[i].Reset ();
				}
			}
		}
		
		#endregion
		
		#region IDrawHandler Implementations

		/// <summary>
		/// Raises the draw event.
		/// </summary>
		/// <param name="spriteBatch">Sprite batch.</param>
		public void OnDraw (SpriteBatch spriteBatch) {
			
			// An invisible entity hides its subtree too, because children are only drawn from
			// OnManagedDraw.
			if (isVisible) {
				OnManagedDraw (spriteBatch);
			}
		}
		
		#endregion


		#region ITouchArea Implementations

		/// <summary>
		/// Raises the area touch event.
		/// </summary>
		/// <param name="e">E.</param>
		public virtual bool OnAreaTouch (AreaTouchEventArgs e) {

			// Only one responder runs. Subscribers to the AreaTouch event take priority, and
			// OnTouch is called only when the event has none. An inactive entity, or one with
			// neither responder, returns false.
			if (isActive) {
				if (AreaTouch != null) {
					AreaTouch (this, e);
					return true;
				}

				if (OnTouch != null) {
					// OnTouch receives the TouchState, TouchAreaX and TouchAreaY values from the
					// event args.
					OnTouch (e.TouchState, e.TouchAreaX, e.TouchAreaY);
					return true;
				}
			}

			return false;
		}

		#endregion

		#region Disposable

		/// <summary>
		/// Releases all resource used by the <see cref="WeldeLor.Entity.Entity"/> object.
		/// </summary>
		/// <remarks>Call <see cref="Dispose"/> when you are finished using the <see cref="WeldeLor.Entity.Entity"/>. The
		/// <see cref="Dispose"/> method leaves the <see cref="WeldeLor.Entity.Entity"/> in an unusable state. After
		/// calling <see cref="Dispose"/>, you must release all references to the
		/// <see cref="WeldeLor.Entity.Entity"/> so the garbage collector can reclaim the memory that the
		/// <see cref="WeldeLor.Entity.Entity"/> was occupying.</remarks>
		public void Dispose () {
			// Runs the managed cleanup, then tells the garbage collector that the finalizer no
			// longer needs to run.
			Dispose (true);
			GC.SuppressFinalize (this);
		}

		/// <summary>
		/// Raises the managed update event.
		/// </summary>
		/// <param name="gameTime">Game time.</param>
		virtual protected void OnManagedUpdate (GameTime gameTime) {

			// The order each frame is update handlers, then modifiers, then children. Children
			// therefore run after this entity's handlers and modifiers have run in the same frame.
			if (updateHandlerList != null) {
				updateHandlerList.OnUpdate (gameTime);
			}

			if (entityModifierList != null) {
				entityModifierList.OnUpdate (gameTime);
			}

			if (children != null && isChildrenActive) {
				// The loop reads children.Count on every pass rather than caching it before the
				// loop starts. A child that detaches itself or an earlier sibling moves the next
				// child to its index, so the index steps back to update that child, not skip it.
				for (var i = 0; i < children.Count; i++) {
					var child = children[i];
					child.OnUpdate (gameTime);
					if (i < children.Count && children[i] != child) {
						i--;
					}
				}
			}
		}

		/// <summary>
		/// Raises the managed draw event.
		/// </summary>
		/// <param name="spriteBatch">Sprite batch.</param>
		virtual protected void OnManagedDraw (SpriteBatch spriteBatch) {
			
			// Draw handlers run before children, so children are placed on top when the sprite
			// batch draws in call order.
			if (drawHandlerList != null) {
				drawHandlerList.OnDraw (spriteBatch);
			}

			if (children != null && isChildrenVisible) {
				for (var i = 0; i < children.Count; i++) {
					children[i].OnDraw (spriteBatch);
				}
			}
		}

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="WeldeLor.Entity.Entity"/> and optionally releases
		/// the managed resources.
		/// </summary>
		/// <param name="isDisposing"><c>true</c> to release both managed and unmanaged resources;
		/// <c>false</c> to release only unmanaged resources.</param>
		/// <remarks>If <paramref name="isDisposing"/> equals <c>true</c>, the method has been called directly or
		/// indirectly by a user's code. Managed and unmanaged resources can be disposed. If <paramref name="isDisposing"/>
		/// equals <c>false</c>, the method has been called by the runtime from inside the finalizer and you should not
		/// reference other objects. Only unmanaged resources can be disposed.</remarks>
		virtual protected void Dispose (bool isDisposing) {
			
			// This guard makes every Dispose call after the first do nothing.
			if (wasDisposed) {
				return;
			}

			// The managed lists are only touched on an explicit Dispose. On the finalizer path,
			// only the flag is set.
			if (isDisposing) {
				ClearUpdateHandlers();
				ClearDrawHandlers();
				ClearEntityModifiers();
			}

			wasDisposed = true;
		}


		/// <summary>
		/// Ensures that resources are freed and other cleanup operations are performed when the garbage collector
		/// reclaims the <see cref="WeldeLor.Entity.Entity"/>.
		/// </summary>
		/// <remarks>In the <see cref="Finalize"/> method, you should release all references
		/// to unmanaged objects (managed references are OK), such as any unmanaged resources or smart pointers that have
		/// been obtained using the unmanaged Win32 API.</remarks>
		~Entity () {
			// The finalizer passes false, so no managed lists are accessed from this path.
			Dispose (false);
		}

		#endregion
	}
}
