/*
 * Overrides the base material update without calling it and raises MaterialInvalidated instead, so
 * subscribers handle the material change.
 */
using System;
using UnityEngine;


public class GLSlicedSprite : tk2dSlicedSprite
{
    public event EventHandler MaterialInvalidated;
    
    
    protected override void UpdateMaterial()
    {
        if (MaterialInvalidated != null)
        {
            MaterialInvalidated(this, System.EventArgs.Empty);
        }
    }
}
