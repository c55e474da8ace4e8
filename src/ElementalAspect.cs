/// <summary>
/// What a sphere does, shown by its shape: torus, pyramid or cube.
/// </summary>
public enum ElementalAspect
{
    Movement,
    Attack,
    Defense
}
