/*
 * Builds a new command for an element and a sphere aspect, then attaches that element's sound
 * clip. Every attack aspect becomes a FireWeaponCommand with weapon type 0 carrying the element.
 * Movement and defense commands vary by element. Elements with no branch, such as Null and Void,
 * get null back, and ElementalSphere checks for that before playing audio or calling the command.
 */
using UnityEngine;

/// <summary>
/// Makes an IElementalCommand for each type of Element.
/// Also has references to the sound clips to be played when the command is called.
/// </summary>
public class ElementalCommandFactory : Singleton<ElementalCommandFactory>
{
    public AudioClip soulSound;
    public AudioClip electricSound;
    public AudioClip plasmaSound;
    public AudioClip fireSound;
    public AudioClip mercurySound;
    public AudioClip lifeSound;

    public IElementalCommand CommandForElement(Element element, ElementalAspect aspect)
    {
        IElementalCommand command = null;

        // Comparison uses the flag-wise == operator, so any value with only the soul flag set
        // lands in this branch.
        if (element == Element.Soul)
        {
            if (aspect == ElementalAspect.Movement)
            {
                command = new DudCommand();
            }
            else if (aspect == ElementalAspect.Attack)
            {
                command = new FireWeaponCommand().WeaponType(0).ElementalType(element);
            }
            else if (aspect == ElementalAspect.Defense)
            {
                command = new HealCommand();
            }
            // The clip is set after the aspect branches, so every command for one element shares
            // the same sound.
            command.clip = soulSound;
        }
        else if (element == Element.Electricity)
        {
            if (aspect == ElementalAspect.Movement)
            {
                command = new DudCommand();
            }
            else if (aspect == ElementalAspect.Attack)
            {
                command = new FireWeaponCommand().WeaponType(0).ElementalType(element);
            }
            else if (aspect == ElementalAspect.Defense)
            {
                command = new HealCommand();
            }
            command.clip = electricSound;
        }
        else if (element == Element.Plasma)
        {
            // Plasma moves at twice the speed factor Mercury uses (2 against 1), while Fire's
            // TurboCommand uses a fixed 6.
            if (aspect == ElementalAspect.Movement)
            {
                command = new MoveCommand().SpeedFactor(2);
            }
            else if (aspect == ElementalAspect.Attack)
            {
                command = new FireWeaponCommand().WeaponType(0).ElementalType(element);
            }
            else if (aspect == ElementalAspect.Defense)
            {
                command = new AttractRepulseCommand();
            }
            command.clip = plasmaSound;
        }
        else if (element == Element.Fire)
        {
            if (aspect == ElementalAspect.Movement)
            {
                command = new TurboCommand();
            }
            else if (aspect == ElementalAspect.Attack)
            {
                command = new FireWeaponCommand().WeaponType(0).ElementalType(element);
            }
            else if (aspect == ElementalAspect.Defense)
            {
                command = new DudCommand();
            }
            command.clip = fireSound;
        }
        else if (element == Element.Mercury)
        {
            if (aspect == ElementalAspect.Movement)
            {
                command = new MoveCommand().SpeedFactor(1);
            }
            else if (aspect == ElementalAspect.Attack)
            {
                command = new FireWeaponCommand().WeaponType(0).ElementalType(element);
            }
            else if (aspect == ElementalAspect.Defense)
            {
                // Mercury is the only element whose defense aspect yields HurtCommand; Soul,
                // Electricity and Life defend with HealCommand.
                command = new HurtCommand();
            }
            command.clip = mercurySound;
        }
        else if (element == Element.Life)
        {
            if (aspect == ElementalAspect.Movement)
            {
                command = new SpinoutCommand();
            }
            else if (aspect == ElementalAspect.Attack)
            {
                command = new FireWeaponCommand().WeaponType(0).ElementalType(element);
            }
            else if (aspect == ElementalAspect.Defense)
            {
                command = new HealCommand();
            }
            command.clip = lifeSound;
        }
        return command;
    }
}
