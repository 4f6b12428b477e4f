/*
 * Identifies one sprite in a tk2d sprite collection by id. It keeps both the collection it was
 * given and that collection's inst, and reads the definition, material, size and name from the
 * inst's definition at that id. The id constructor checks the id against the definition count. The
 * name constructor instead falls back to a fixed sprite in the shared common collection when the
 * name is not found.
 */
using System;
using UnityEngine;


public class GLSpriteFrame
{
    protected tk2dSpriteCollectionData m_scd;
    protected tk2dSpriteCollectionData m_scdInst;
    protected int m_nSpriteId = -1;
    
    
    public GLSpriteFrame(tk2dSpriteCollectionData scd, int nSpriteId)
    {
        if (scd == null)
        {
            throw new ArgumentNullException();
        }

        tk2dSpriteCollectionData scdInst = scd.inst;
        // Valid ids run from 0 to Length-1 of the inst's definitions; for example, with 10
        // definitions, id 10 throws.
        if (nSpriteId < 0 || nSpriteId >= scdInst.spriteDefinitions.Length)
        {
            throw new ArgumentOutOfRangeException();
        }
        
        m_scd = scd;
        m_scdInst = scdInst;
        m_nSpriteId = nSpriteId;
    }
    
    
    public GLSpriteFrame(tk2dSpriteCollectionData scd, string sSpriteName)
    {
        if (scd == null)
        {
            throw new ArgumentNullException();
        }

        tk2dSpriteCollectionData scdInst = scd.inst;
        int nSpriteId = scdInst.GetSpriteIdByName(sSpriteName, -1);
        // On a miss it logs the name and points at a fixed sprite in the common collection instead
        // of throwing. m_scd then holds that common collection, not the collection passed in.
        if (nSpriteId == -1)
        {
            scd = Singleton<TK2DSCManager>.Instance.GetData("SCCommon");
            scdInst = scd.inst;
            nSpriteId = scdInst.GetSpriteIdByName("sprite_star_disable", -1);
            Debug.Log(string.Format("{0} File NotFound", sSpriteName));
        }

        m_scd = scd;
        m_scdInst = scdInst;
        m_nSpriteId = nSpriteId;
    }

    public virtual Material material
    {
        get
        {
            return m_scdInst.spriteDefinitions[m_nSpriteId].materialInst;
        }
    }


    public virtual Vector2 size
    {
        get
        {
            return spriteDefinition.boundsData[1];
        }
    }
    
    
    public virtual tk2dSpriteCollectionData spriteCollectionData
    {
        get
        {
            return m_scd;
        }
    }
    
    
    public virtual tk2dSpriteDefinition spriteDefinition
    {
        get
        {
            return m_scdInst.spriteDefinitions[m_nSpriteId];
        }
    }


    public virtual int spriteId
    {
        get
        {
            return m_nSpriteId;
        }
    }
    
		
    public virtual string spriteName
    {
        get
        {
            return spriteDefinition.name;
        }
    }
    
    
    public virtual bool IsEqual(GLSpriteFrame other)
    {
        // Compares the collection as passed in, not its inst, together with the sprite id. A null
        // argument yields false.
        return other == null ? false : m_scd == other.spriteCollectionData && m_nSpriteId == other.spriteId;
    }
}
