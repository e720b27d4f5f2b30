/*
 * Hit record whose CompareTo sorts by Point.y, highest first, or lowest first when the instance
 * doing the comparing has GoingUp set.
 */
using System;
using UnityEngine;

public class HitTrashSurface : IComparable<HitTrashSurface>
{
    public Collider2D Collider;
    public Vector2 Point;
    public Trash TrashComponent;
    public CashRegister CashRegisterComponent;

    public bool GoingUp;

    public int CompareTo(HitTrashSurface other)
    {
        int v = other.Point.y.CompareTo(Point.y);
        if (GoingUp)
        {
            v = -v;
        }
        return v;
    }
}
