/*
 * A serializable bundle of localized name and description, two icons and a numeric value.
 */
using UnityEngine;

[System.Serializable]
public class ShootingPropertyValue
{
	public Cyvotor_MultiLanguage name = new Cyvotor_MultiLanguage();
	public Sprite icon;
	public Sprite valueIcon;
    public Cyvotor_MultiLanguage description = new Cyvotor_MultiLanguage();
	public float value;
}
