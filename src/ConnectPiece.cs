/*
 * One rotatable piece of the connect puzzle, tracking a logical orientation alongside its
 * transform. Each turn rotates the object by 90 degrees. Unless told not to, it keeps the owning
 * ConnectPieceSet's count of correct pieces in step by decrementing before the turn and
 * incrementing after. The set assigns itself through the Set property in its Awake, which runs
 * before this Start checks it.
 */
using UnityEngine;

public class ConnectPiece : MonoBehaviour
{
    public enum PIECE_TYPE
    {
        L = 0,
        T,
        LINE,
        END
    }
    
    public enum ORIENTATION
    {
        UP = 0,
        RIGHT,
        DOWN,
        LEFT
    }
    
    public const int ORIENTATION_NUMBER = 4;
    
    public PIECE_TYPE pieceType;
    public ORIENTATION solutionOrientation;

    ConnectPieceSet _set;
    public ConnectPieceSet Set
    {
        set
        {
            _set = value;
        }
    }

    ORIENTATION _orientation = ORIENTATION.UP;

    int TURN_DEGREES = 90;
    
    // A piece is in correct orientation if
    // the current orientation equals the solution orientation
    public bool IsInSolutionOrientation
    {
        get
        {
            return _orientation == solutionOrientation;
        }
    }

	// Use this for initialization
	void Start ()
    {
        if (!_set)
        {
            Debug.LogWarning(this.GetType().Name + " was not defined as child of a ConnecPieceSet.");
        }
	}
    
    /// <summary>
    /// Parameterless entry that always notifies the set.
    /// </summary>
    public void Turn()
    {
        TurnClockwise();
    }
    
    public void TurnClockwise(bool notifyConnectPieceSet = true)
    {
        // Removing the piece from the count before turning and adding it back after keeps the
        // count right whether the turn makes the piece correct, wrong, or leaves it unchanged.
        if (notifyConnectPieceSet && IsInSolutionOrientation)
        {
            _set.DecrementNumberPiecesCorrect();
        }
        
        // A LINE piece only ever holds UP or RIGHT, so only those two can match its solution
        // orientation.
        if (pieceType == PIECE_TYPE.LINE)
        {
            // toggle between vertical and horizontal crossed
            _orientation = ( _orientation == ORIENTATION.UP ? ORIENTATION.RIGHT : ORIENTATION.UP );
        }
        else
        {
            // Other pieces cycle UP, RIGHT, DOWN, LEFT and wrap from LEFT back to UP.
            if (_orientation + 1 > ORIENTATION.LEFT)
            {
                _orientation = ORIENTATION.UP;
            }
            else
            {
                _orientation += 1;
            }
        }

        if (notifyConnectPieceSet && IsInSolutionOrientation)
        {
            _set.IncrementNumberPiecesCorrect();
        }
        
        // The transform turns 90 degrees on every call, including for LINE pieces whose logical
        // state only toggles.
        transform.Rotate(Vector3.back * TURN_DEGREES);
    }
}
