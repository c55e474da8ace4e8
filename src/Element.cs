/*
 * Models an element as three flags, soul, plasma and mercury, and the eight named values cover
 * every combination of them. Flags can be added but never removed, and equality compares all
 * three. The flags also give the display colour and the damage factor between a weapon and a
 * target. Material lookup is handed to the ElementalMaterials singleton.
 */
using System;
using UnityEngine;

public struct Element
{
    /// <summary>
    /// These multipliers follow how many of the three flags differ between weapon and target: one
    /// flag gives neighborDamage, two give normalDamage, and all three give oppositeDamage.
    /// </summary>
    public const float neighborDamage = 0.5f;
    public const float normalDamage = 1f;
    public const float oppositeDamage = 2f;

	private bool _hasSoul;
	private bool _hasPlasma;
	private bool _hasMercury;

	private Element(bool hasSoul, bool hasPlasma, bool hasMercury)
	{
		_hasSoul = hasSoul;
		_hasPlasma = hasPlasma;
		_hasMercury = hasMercury;
	}
    
	public static Element Soul = new Element(true, false, false);
	public static Element Electricity = new Element(true, true, false);
	public static Element Plasma = new Element(false, true, false);
	public static Element Fire = new Element(false, true, true);
	public static Element Mercury = new Element(false, false, true);
	public static Element Life = new Element(true, false, true);
	public static Element Null = new Element(false, false, false);
	public static Element Void = new Element(true, true, true);

	/// <summary>
	/// Adds only one flag from the argument, checked in the order soul, plasma, mercury, so adding
	/// Fire (plasma and mercury) sets plasma alone.
	/// </summary>
	public Element AddElement(Element element)
	{
		if(element._hasSoul)
		{
			AddComponent(Component.Soul);
		}
		else if(element._hasPlasma)
		{
			AddComponent(Component.Plasma);
		}
		else if(element._hasMercury)
		{
			AddComponent(Component.Mercury);
		}
		// Element is a struct and property getters return copies, so callers assign this result
		// back, as in sphere.Element = sphere.Element.AddElement(well.Element).
		return this; //Do assignment style return
	}

	public Element AddComponent(Component component)
	{
		if(component == Component.Soul)
		{
			_hasSoul = true;
		}
		else if(component == Component.Plasma)
		{
			_hasPlasma = true;
		}
		else if(component == Component.Mercury)
		{
			_hasMercury = true;
		}
		return this; //Do assignment style return
	}

	public Color Color
	{
		get {
			// Mercury drives red, plasma green and soul blue, so Fire (plasma and mercury) comes
			// out as yellow (1, 1, 0).
			return new Color(_hasMercury ? 1f : 0f, _hasPlasma ? 1f : 0f, _hasSoul ? 1f : 0f);
		}
	}

    public Material Material
    {
        get
        {
            return Singleton<ElementalMaterials>.Instance.GetMaterialForElement(this);
        }
    }

    public override bool Equals(object o)
    {
        try
        {
            // Casting a null or a non-Element object throws, and the catch turns that into false.
            return this == (Element)o;
        }
        catch
        {
            return false;
        }
    }

    public override int GetHashCode()
    {
        // Encodes the flags as decimal digits, so Fire gives 11 and Void 111, and equal elements
        // always share a hash.
        return ((_hasSoul ? 1 : 0)*100) + ((_hasPlasma ? 1 : 0)*10) + (_hasMercury ? 1 : 0);
    }

	public enum Component
	{
		Soul,
		Plasma,
		Mercury

	}

	public static Element ElementForComponent(Component component)
	{
		if(component == Component.Soul)
		{
			return Soul;
		}
		if(component == Component.Mercury)
		{
			return Mercury;
		}
		// Any component other than Soul or Mercury maps to Plasma.
		return Plasma;
	}
    
    /// <summary>
    /// Returns the damage factor dealt by an attack
    /// </summary>
    /// <param name="weapon"></param>
    /// <param name="target"></param>
    /// <returns></returns>
	public static float ElementalDamageFactor(Element weapon, Component target){
		return ElementalDamageFactor(weapon, ElementForComponent(target));
	}

    /// <summary>
    /// Returns the damage factor dealt by an attack
    /// </summary>
    /// <param name="weapon"></param>
    /// <param name="target"></param>
    /// <returns></returns>
	public static float ElementalDamageFactor(Component weapon, Element target){
		return ElementalDamageFactor(ElementForComponent(weapon), target);
	}

    /// <summary>
    /// Returns the damage factor dealt by an attack
    /// </summary>
    /// <param name="weapon"></param>
    /// <param name="target"></param>
    /// <returns></returns>
	public static float ElementalDamageFactor(Component weapon, Component target){
		return ElementalDamageFactor(ElementForComponent(weapon), ElementForComponent(target));
	}

    /// <summary>
    /// Returns the damage factor dealt by an attack
    /// </summary>
    /// <param name="weapon"></param>
    /// <param name="target"></param>
    /// <returns></returns>
    public static float ElementalDamageFactor(Element weapon, Element target)
    {
        // void deals no damage
        if (weapon == Void) {return 0f;}

        // The checks run in order: a Void weapon deals nothing, a Null weapon deals normal damage,
        // and a weapon matching its target gives 0.
        if (weapon == Null) { return normalDamage; }

        if (weapon == target) { return 0f; }

        // Soul (soul only) against Fire (plasma and mercury) differs in all three flags, so it
        // returns oppositeDamage, 2.
        if (weapon == Soul)
        {
            if (target == Electricity) { return neighborDamage; }
            if (target == Plasma) { return normalDamage; }
			if (target == Fire) {return oppositeDamage;}
            if (target == Mercury) { return normalDamage; }
            if (target == Life) { return neighborDamage; }
        }
        if (weapon == Electricity)
        {
			if (target == Soul) {return neighborDamage;}
			if (target == Plasma) {return neighborDamage;}
			if (target == Fire) {return normalDamage;}
            if (target == Mercury) {return oppositeDamage;}
			if (target == Life) {return normalDamage;}
        }
        if (weapon == Plasma)
        {
            if (target == Soul) {return normalDamage;}
			if (target == Electricity) {return neighborDamage;}
			if (target == Fire) {return neighborDamage;}
			if (target == Mercury) {return normalDamage;}
			if (target == Life) {return oppositeDamage;}
        }
        if (weapon == Fire)
        {
			if (target == Soul) {return oppositeDamage;}
			if (target == Electricity) {return normalDamage;}
			if (target == Plasma) {return neighborDamage;}
			if (target == Mercury)  {return neighborDamage;}
			if (target == Life) {return normalDamage;}
        }
        if (weapon == Mercury)
        {
            if (target == Soul) {return normalDamage;}
			if (target == Electricity) {return oppositeDamage;}
			if (target == Plasma) {return normalDamage;}
			if (target == Fire)  {return neighborDamage;}
			if (target == Life) {return neighborDamage;}
        }
        if (weapon == Life)
        {
			if (target == Soul) {return neighborDamage;}
			if (target == Electricity) {return normalDamage;}
			if (target == Plasma) {return oppositeDamage;}
			if (target == Fire) {return normalDamage;}
            if (target == Mercury) { return neighborDamage; }
        }
        // Null or Void targets match no branch above and fall through to normal damage.
        return normalDamage;
    }

    public static bool operator ==(Element x, Element y)
    {
        if (x._hasSoul == y._hasSoul && x._hasPlasma == y._hasPlasma && x._hasMercury == y._hasMercury)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Applies the same flag comparison as == and returns the inverse result.
    /// </summary>
    public static bool operator !=(Element x, Element y)
    {
        if (x._hasSoul == y._hasSoul && x._hasPlasma == y._hasPlasma && x._hasMercury == y._hasMercury)
        {
            return false;
        }
        return true;
    }
}
