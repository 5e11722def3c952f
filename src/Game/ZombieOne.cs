/*
 * An enemy type that uses ZombieControl's behaviour unchanged and adds no members of its own.
 */
namespace OBREVAN.Game
{
    using AI;

    using UnityEngine;

    public class ZombieOne : ZombieControl
    {
        
    }
}
