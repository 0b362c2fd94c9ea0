/*
 * Acts as a root entity that polls the touch panel each update and routes a touch to registered
 * touch areas. Only the first touch point is used, and areas whose collision rectangle meets a
 * small box at that point are gathered. If several match, the last visible, active one with an
 * Index above -1 receives the touch. Otherwise every registered area is checked: touched ones get
 * OnAreaTouch, and untouched button sprites return to Released. OnSceneTouch then fires if
 * enabled. The touch-area list is created on first registration and discarded by ClearTouchAreas.
 */
using WeldeLor.Utilities.List;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WeldeLor.Entity.Scene
{
    public class Scene : Entity
    {
        private const int TouchAreasDefaultCapacity = 4;

        protected SmartList<ITouchArea> touchAreas;
        private bool isOnSceneTouchEnabled;
        private bool isMultitouch = true;

        public Scene()
        {

        }

        public bool IsOnSceneTouchEnabled
        {
            get
            {
                return this.isOnSceneTouchEnabled;
            }
            set
            {
                this.isOnSceneTouchEnabled = value;
            }
        }

        public bool IsMultitouch
        {
            get
            {
                return isMultitouch;
            }

            set
            {
                isMultitouch = value;
            }
        }

        protected override void OnManagedUpdate(GameTime gameTime)
        {
            // With no registered areas the touch panel is not read at all, so OnSceneTouch never
            // fires even when enabled.
            if (this.touchAreas != null)
            {
                TouchCollection touchCollection = TouchPanel.GetState();

                if (touchCollection.Count > 0)
                {
                    var touchedAreas = new List<IEntity>();
                    TouchLocation touchLocation = touchCollection[0];

                    for (int i = 0; i < this.touchAreas.Count; i++)
                    {
                        if (this.IsTouching(touchLocation, this.touchAreas[i]))
                        {
                            // Every registered area is cast to IEntity here and to Entity in
                            // IsTouching, so registered areas must be entities.
                            touchedAreas.Add((IEntity)this.touchAreas[i]);
                        }
                    }

                    if (touchedAreas.Count > 1)
                    {
                        IEnumerable<IEntity> touchedAreasQuery = touchedAreas.Where(x => x.IsVisible && x.IsActive == true);
                        // "Last" follows registration order, so when areas overlap the one
                        // registered latest wins. Areas not chosen here are not reset to Released
                        // on this frame.
                        ITouchArea touchedArea = touchedAreasQuery.LastOrDefault(x => x.Index > -1);

                        if (touchedArea != null)
                        {
                            this.ActivateTouch(touchLocation, touchedArea);
                        }

                        touchedAreas.Clear();
                    }
                    else
                    {
                        // With zero or one hit, ActivateTouch tests every area again, so each
                        // ButtonSprite that was not hit is put back to Released.
                        for (int i = 0; i < this.touchAreas.Count; i++)
                        {
                            this.ActivateTouch(touchLocation, this.touchAreas[i]);
                        }
                    }

                    if (this.isOnSceneTouchEnabled)
                    {
                        this.OnSceneTouch(touchLocation);
                    }
                }
            }

            base.OnManagedUpdate(gameTime);
        }

        private bool IsTouching(TouchLocation touchPoint, ITouchArea touchArea)
        {
            // If the scene has no children or they are inactive, no area counts as touched.
            if (this.children == null || !this.IsChildrenActive)
            {
                return false;
            }

            // The touch box has its top-left corner at the touch point and its size from
            // Resolution.ScaledWidth(10) and ScaledHeight(10), so it extends only to the right of
            // and below the finger.
            Rectangle touchRectangle = new Rectangle((int)touchPoint.Position.X, (int)touchPoint.Position.Y, (int)Utilities.Display.Resolution.ScaledWidth(10), (int)Utilities.Display.Resolution.ScaledHeight(10));
            Entity currentEntity = (Entity)touchArea;
            Rectangle areaRectangle = currentEntity.CollisionRectangle;

            if (touchRectangle.Intersects(areaRectangle))
            {
                return true;
            }

            return false;
        }

        private void ActivateTouch(TouchLocation touchPoint, ITouchArea touchArea)
        {
            if (this.IsTouching(touchPoint, touchArea))
            {
                touchArea.OnAreaTouch(new AreaTouchEventArgs(touchPoint.State, touchPoint.Position.X, touchPoint.Position.Y));
            }
            else
            {
                if (touchArea is Sprite.ButtonSprite)
                {
                    Sprite.ButtonSprite sprite = ((Sprite.ButtonSprite)touchArea);
                    if (sprite.State != Sprite.ButtonState.Released)
                    {
                        sprite.ChangeState(Sprite.ButtonState.Released);
                    }
                }
            }
        }

        protected virtual bool OnSceneTouch(TouchLocation touchPoint)
        {
            return false;
        }

        /// <summary>
        /// Registering the same area twice has no effect.
        /// </summary>
        public void RegisterTouchArea(ITouchArea touchArea)
        {
            if (this.touchAreas == null)
            {
                this.touchAreas = new SmartList<ITouchArea>(TouchAreasDefaultCapacity);
            }
            if (!this.touchAreas.Contains(touchArea))
            {
                this.touchAreas.Add(touchArea);
            }
        }

        public bool UnregisterTouchArea(ITouchArea touchArea)
        {
            if (this.touchAreas == null)
            {
                return false;
            }

            return this.touchAreas.Remove(touchArea);
        }

        public void ClearTouchAreas()
        {
            if (this.touchAreas == null)
            {
                return;
            }

            // Setting the list to null stops touch polling until another area is registered.
            this.touchAreas.Clear();
            this.touchAreas = null;
        }
    }
}
