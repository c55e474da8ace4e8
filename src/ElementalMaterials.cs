/*
 * Maps each of the seven non-Null elements to the material assigned to it in the inspector,
 * matching by flag equality.
 */
using UnityEngine;

public class ElementalMaterials : Singleton<ElementalMaterials>
{
    public Material soulMaterial;
    public Material electricMaterial;
    public Material plasmaMaterial;
    public Material fireMaterial;
    public Material mercuryMaterial;
    public Material lifeMaterial;
    public Material voidMaterial;

    public Material GetMaterialForElement(Element element)
    {
        if (element == Element.Soul) { return soulMaterial; }
        if (element == Element.Electricity) { return electricMaterial; }
        if (element == Element.Plasma) { return plasmaMaterial; }
        if (element == Element.Fire) { return fireMaterial; }
        if (element == Element.Mercury) { return mercuryMaterial; }
        if (element == Element.Life) { return lifeMaterial; }
        if (element == Element.Void) { return voidMaterial; }
        // Null or any other unmatched value gives null, and ElementalSphere then colours the
        // renderer from Element.Color instead.
        return null;

    }
}
