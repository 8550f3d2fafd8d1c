/*
 * Holds per-unit stats and a list of weapon settings with cooldown and turn state; UnitAttribute
 * exposes them on a component.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class Attribute
{
    /// <summary>
    /// Excluded from serialization and not copied by Copy, so a copy starts at -1.
    /// </summary>
    [NonSerialized]
    public int _UnitID = -1;
    public MeshRenderer _MeshRenderer = null;
    public float _Health = 100;
    public float _AlertRadius = 10;
    public UnitType _Type;
    public int _Height = 0;
    public int _ActionCount = 2;
    public List<WeaponInfo> _WeaponInfo;

    /// <summary>
    /// Shallow copy: the mesh renderer and the weapon list are the same objects as in the source,
    /// so weapon state is shared between them.
    /// </summary>
    public Attribute Copy()
    {
        return new Attribute()
        {
            _MeshRenderer = this._MeshRenderer,
            _Health = this._Health,
            _AlertRadius = this._AlertRadius,
            _ActionCount = this._ActionCount,
            _Type = this._Type,
            _Height = this._Height,
            _WeaponInfo = this._WeaponInfo
        };
    }
}

[Serializable]
public class WeaponInfo
{
    public string _WeaponName = string.Empty;
    public int _CoolDown;
    public float _Damage;
    public int _Priority;
    public float _Range;
    public float _RetreatRange;
    bool mIsInCoolDown = false;
    int mTurn = 0;
    bool mCanUse = false;
        
    public int pTurn 
    {
        get
        {
            return mTurn;
        }
        set
        {
            mTurn = value;
        }
    }

    /// <summary>
    /// A weapon with _CoolDown 0 never reports being in cooldown, and setting the flag on it stores
    /// false.
    /// </summary>
    public bool pIsInCoolDown
    {
        get
        {
            return _CoolDown == 0 ? false : mIsInCoolDown;
        }
        set
        {
            mIsInCoolDown = _CoolDown == 0 ? false : value;
        }
    }

    public bool pCanUse
    {
        get
        {
            return mCanUse;
        }
        set
        {
            mCanUse = value;
        }
    }

}

public class UnitAttribute : MonoBehaviour
{
    public Attribute _Attribute;
}
