/*
 * Zenject signal and payload describing an explosion's push: a range, a centre, an optional
 * direction and a power factor.
 */
using Zenject;
using UnityEngine;

public class ExplosionForceSignal : Signal<ExplosionForceSignal, ExplosionForceData> { }

public struct ExplosionForceData {

	public float range;
	public Vector2 forcePosition;
	public Vector2 direction;
	public float basePower;

	public ExplosionForceData ( float range, Vector2 forcePosition ) {
        this.range = range;
        this.forcePosition = forcePosition;
        this.direction = Vector2.zero;
        this.basePower = 1f;
    }

    /// <summary>
    /// Column and row are stored as a Vector2 with x as column and y as row, not as a world
    /// position.
    /// </summary>
    public ExplosionForceData ( float range, int column, int row ) {
        this.range = range;
        this.forcePosition = new Vector2(column, row);
        this.direction = Vector2.zero;
        this.basePower = 1f;
    }

    /// <summary>
    /// Every other constructor leaves basePower at 1; only this one takes it from the caller.
    /// </summary>
    public ExplosionForceData ( float range, int column, int row, float basePower ) : this( range, column, row ) {
        this.basePower = basePower;
    }

    public ExplosionForceData ( float range, Vector2 forcePosition, Vector2 direction ) : this( range, forcePosition ) {
        this.direction = direction;
        this.basePower = 1f;
    }

    public ExplosionForceData ( float range, int column, int row, Vector2 direction ) : this( range, column, row ) {
        this.direction = direction;
        this.basePower = 1f;
    }

    /// <summary>
    /// A zero direction means none was given, so this is true only when a nonzero direction was
    /// passed in.
    /// </summary>
    public bool UseDirection {
        get {
            return !this.direction.Equals( Vector2.zero );
        }
    }
}
