/*
 * Overrides the base material update without calling it and raises MaterialInvalidated, leaving
 * the material refresh to subscribers.
 */
using System;
using UnityEngine;


public class GLSprite : tk2dSprite
{
    public event EventHandler MaterialInvalidated;


    protected override void UpdateMaterial()
    {
        if (MaterialInvalidated != null)
        {
            MaterialInvalidated(this, EventArgs.Empty);
        }
    }
}
