/*
 * Defines the commands an elemental sphere runs against the player's ship, each carrying an
 * optional sound clip. The factory picks a subclass and configures it through chained setters that
 * return the same instance. Execute then acts on the ship or on the PlayerHealth singleton. Only
 * the movement commands use the direction.
 */
using UnityEngine;

public abstract class IElementalCommand
{
    public AudioClip clip; //Sound effect: it'll just play on any side of the ElementalSphere

    /// <summary>
    /// Execute a command towards a ship.
    /// </summary>
    /// <param name="ship"></param>
    /// <param name="direction"></param>
    public abstract void Execute(ShipController ship, Direction direction);
}

public class DudCommand : IElementalCommand
{
    //No-op, does nothing
    public override void Execute(ShipController ship, Direction direction){}
}

public class MoveCommand : IElementalCommand
{
    private float _speedFactor = 1;

    public override void Execute(ShipController ship, Direction direction)
    {
		Debug.Log("executing a move command");
		// Clockwise calls Left and CounterClockwise calls Right; any other direction does nothing.
		if(direction == Direction.Clockwise)
		{
			ship.Left(_speedFactor);
		}
		else if(direction == Direction.CounterClockwise)
		{
			ship.Right(_speedFactor);
		}
        
    }
    
    public MoveCommand SpeedFactor(float factor)
    {
        _speedFactor = factor;
        // Returning this lets the factory chain the setter straight onto the constructor.
        return this;
    }
}

public class TurboCommand : IElementalCommand
{
	public override void Execute(ShipController ship, Direction direction)
	{
        // Unlike MoveCommand, the factor here is fixed at 6.
        float speedFactor = 6;
        if (direction == Direction.Clockwise)
        {
            ship.Left(speedFactor);
        }
        else if (direction == Direction.CounterClockwise)
        {
            ship.Right(speedFactor);
        }
	}
}

public class SpinoutCommand : IElementalCommand
{
    public override void Execute(ShipController ship, Direction direction)
    {
        
    }
}

public class FireWeaponCommand : IElementalCommand
{
    private int _weaponType;
    /// <summary>
    /// If never set, this holds the default struct with no flags, which equals Element.Null.
    /// </summary>
    private Element _elementalType;

    public override void Execute(ShipController ship, Direction direction)
    {
		ship.FireWeapon(_weaponType, _elementalType);
        
    }

    public FireWeaponCommand WeaponType(int type)
    {
        _weaponType = type;
        return this;
    }

    public FireWeaponCommand ElementalType(Element type)
    {
        _elementalType = type;
        return this;
    }
}

public class HealCommand : IElementalCommand
{
    public override void Execute(ShipController ship, Direction direction)
    {
        // Passes a negative amount to DamageAll, twice the size of the 0.02 that HurtCommand
        // passes.
        Singleton<PlayerHealth>.Instance.DamageAll(-.04f);
    }

}
public class HurtCommand : IElementalCommand
{
    public override void Execute(ShipController ship, Direction direction)
    {
        Singleton<PlayerHealth>.Instance.DamageAll(.02f);
    }

}

public class AttractRepulseCommand : IElementalCommand
{
    public override void Execute(ShipController ship, Direction direction)
    {
        
    }
}

/// <summary>
/// Places a shield on either the right or left side of the ship.
/// </summary>
public class ShieldCommand : IElementalCommand
{
    public override void Execute(ShipController ship, Direction direction)
    {
        
    }
}
