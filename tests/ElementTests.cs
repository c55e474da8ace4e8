/*
 * Checks the Element rules in one fact: mixing an element with another element or with a
 * component, equality and hashing, colour, the damage factor between elements and components, and
 * the material each element maps to.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The element rules.
/// </summary>
public class ElementTests : SceneTest
{
    [Fact]
    public void ElementsMixCompareDealDamageAndFindTheirMaterials()
    {
        // The statics are mutable, so mixing works on copies.
        Element soul = Element.Soul, soulAgain = Element.Soul, electricity = Element.Electricity, plasma = Element.Plasma;
        // Soul with Plasma and Soul with Fire both give Electricity, so different pairs can mix to
        // the same result.
        Assert.True(soul.AddElement(Element.Plasma) == Element.Electricity);
        Assert.True(soulAgain.AddElement(Element.Fire) == Element.Electricity);
        Assert.True(electricity.AddElement(Element.Mercury) == Element.Void);
        Assert.True(plasma.AddComponent(Element.Component.Mercury) == Element.Fire);
        Assert.True(Element.Fire != Element.Life);
        Assert.True(Element.Fire.Equals(Element.Fire));
        Assert.False(Element.Fire.Equals("Fire"));
        Assert.Equal(110, Element.Electricity.GetHashCode());
        Assert.Equal(new Color(1, 1, 0), Element.Fire.Color);
        Assert.True(Element.ElementForComponent(Element.Component.Mercury) == Element.Mercury);

        // The factors seen here are 0, 0.5, 1 and 2, and an element against itself, such as Fire
        // on Fire or the Soul component on the Soul component, gives 0.
        Assert.Equal(0, Element.ElementalDamageFactor(Element.Void, Element.Soul));
        Assert.Equal(0, Element.ElementalDamageFactor(Element.Fire, Element.Fire));
        Assert.Equal(1, Element.ElementalDamageFactor(Element.Null, Element.Null));
        Assert.Equal(.5f, Element.ElementalDamageFactor(Element.Soul, Element.Electricity));
        Assert.Equal(2, Element.ElementalDamageFactor(Element.Life, Element.Plasma));
        Assert.Equal(2, Element.ElementalDamageFactor(Element.Component.Mercury, Element.Electricity));
        Assert.Equal(.5f, Element.ElementalDamageFactor(Element.Fire, Element.Component.Plasma));
        Assert.Equal(0, Element.ElementalDamageFactor(Element.Component.Soul, Element.Component.Soul));

        Element[] elements = { Element.Soul, Element.Electricity, Element.Plasma, Element.Fire, Element.Mercury, Element.Life, Element.Void };
        // Material names follow the element names in order, and Null, which the array leaves out,
        // has no material.
        Assert.Equal(new[] { "Soul", "Electricity", "Plasma", "Fire", "Mercury", "Life", "Void" }, elements.Select(e => e.Material.name));
        Assert.Null(Element.Null.Material);
    }
}
