/*
 * Interfaces for things that take damage and things that can be set burning.
 */
using UnityEngine;

public interface IDamagable
{
    void TakeDamage(float damage);
}

public interface IFireable
{
    void Fire();
}
