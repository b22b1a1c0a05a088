using System;
using UnityEngine;

public enum WeaponType
{
	Projectile,
	Raycast,
	Beam
}

public enum Auto
{
	Full,
	Semi
}

public enum BulletHoleSystem
{
	Tag,
	Material,
	Physic_Material
}

/// <summary>
/// A bullet hole for the surfaces that match its tag, material or physic material.
/// </summary>
[Serializable]
public class SmartBulletHoleGroup
{
	public string tag;
	public Material material;
	public PhysicMaterial physicMaterial;
	public GameObject bulletHole;
}
