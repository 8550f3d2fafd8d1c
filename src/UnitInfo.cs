/*
 * Holds one unit's runtime state. Init stores the attribute returned by Copy and records its
 * starting action count, material color and health. ResetInfo and ResetColor later restore those
 * starting values. At the end of a turn, ResetInfo also moves each weapon's cooldown forward.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitInfo
{
  public Transform _Transform;

  public GridTile _UsedTile;

  public UnitInfo _AttackUnit;

  private Attribute mAttribute;

  private int mActionsCount;

  private Color mUnitColor;

  private float mHealth;

  private List<GridTile> mPendingPath;

  private WeaponInfo mSelectedWeapon;

  public WeaponInfo pSelectedWeapon
  {
    get { return mSelectedWeapon; }
    set { mSelectedWeapon = value; }
  }

  public List<GridTile> pPendingPath
  {
    get { return mPendingPath; }
    set { mPendingPath = value; }
  }

  public Attribute pAttribute
  {
    get { return mAttribute; }
    set { mAttribute = value; }
  }

  public void Init(Attribute unitAttribute, int unitId)
  {
    mAttribute = unitAttribute.Copy();
    mAttribute._UnitID = unitId;
    // These starting values are the baseline that ResetInfo and UpdateHealthStatus use later.
    mActionsCount = mAttribute._ActionCount;
    mUnitColor = mAttribute._MeshRenderer.material.color;
    mHealth = mAttribute._Health;
  }

  public void ResetInfo(bool isTurnDone)
  {
    mAttribute._ActionCount = mActionsCount;
    mAttribute._MeshRenderer.material.color = mUnitColor;

    foreach(WeaponInfo weapon in mAttribute._WeaponInfo)
    {
      if(isTurnDone && weapon.pIsInCoolDown)
      {
        weapon.pTurn++;
        // With _CoolDown 3, the turn counter goes 1, 2, 3 over three ended turns. At 3 the
        // remainder is 0, so the weapon leaves cooldown and its counter starts again from 0.
        if(weapon.pTurn % weapon._CoolDown == 0)
        {
          weapon.pTurn = 0;
          weapon.pIsInCoolDown = false;
        }
      }
    }
  }

  public void ResetColor()
  {
    mAttribute._MeshRenderer.material.color = mUnitColor;
  }

  public void UpdateHealthStatus()
  {
    // Sends current health as a fraction of starting health, so 30 of 120 sends 0.25.
    // DontRequireReceiver means no error is raised when nothing handles SetHP.
    if(_Transform != null) _Transform.SendMessage("SetHP", mAttribute._Health / mHealth,SendMessageOptions.DontRequireReceiver);
  }

  public void SetColor()
  {
    // Yellow marks the unit. ResetColor or ResetInfo puts back the color recorded in Init.
    mAttribute._MeshRenderer.material.color = Color.yellow;
  }

  public Color GetColor()
  {
    return mUnitColor;
  }
}
