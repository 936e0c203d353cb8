/*
 * Abstract description of a shop item: subclasses fill the protected fields, and callers read them
 * through read-only properties. Only the unlocked flag, true by default, can be changed from
 * outside.
 */
using UnityEngine;

public abstract class BuyableObject
{
	public enum OBJECTTYPE
	{
		OT_SKIN = 0,
		OT_POWERUP_USABLE,
		OT_POWERUP_PERMANENT,
	};

	protected OBJECTTYPE m_enObjectType;
	protected int m_iObjectID;
	protected string m_sName;
	protected string m_sDescription;
	protected int m_iCost;
	protected string m_sSpriteNameIcon;
	protected bool m_bUnLocked = true;

	public OBJECTTYPE Type {get {return m_enObjectType;}}
	public int ObjectID {get {return m_iObjectID;}}
	public string Name {get {return m_sName;}}
	public string Description  {get {return m_sDescription;}}
	public int Cost  {get {return m_iCost;}}
	public bool UnLocked  {get {return m_bUnLocked;} set{m_bUnLocked = value;}}
	public string SpriteNameIcon  {get {return m_sSpriteNameIcon;}}
}
