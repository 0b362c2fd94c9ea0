/*
 * Declares a touchable region with an AreaTouch event, a settable OnTouch callback taking a
 * TouchLocationState and two floats, and OnAreaTouch, which returns a bool.
 */
using System;
using Microsoft.Xna.Framework.Input.Touch;

namespace WeldeLor.Entity.Scene
{
    public interface ITouchArea
    {
        #region Events

        event EventHandler AreaTouch;
        #endregion

        #region Properties

        Action<TouchLocationState, float, float> OnTouch { get; set; }
        #endregion

        #region Touch Methods

        bool OnAreaTouch(AreaTouchEventArgs e);
        #endregion
    }
}
