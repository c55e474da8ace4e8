/*
 * One second after starting, the shot spawns the explosion prefab at its own position and
 * rotation, hands over its Projectile damage and destroys itself.
 */
using UnityEngine;

public class AOEShot : MonoBehaviour 
{
    public GameObject explosion;
	// Use this for initialization
    void Start()
    {
        Invoke("Kaboom", 1f);
    }
	
    void Kaboom()
    {
        GameObject myExplosion = Instantiate(explosion, transform.position, transform.rotation) as GameObject;
        myExplosion.GetComponent<Projectile>().damage = gameObject.GetComponent<Projectile>().damage;
        Destroy(gameObject);
    }
}
