/*
 * Owns the connect puzzle's pieces. Awake links each child ConnectPiece back to this set, Start
 * scrambles them, and the pieces then report each turn through the increment and decrement
 * methods. When every piece is in its solution orientation, the set calls Win on connectGameLogic.
 */
using UnityEngine;

public class ConnectPieceSet : MonoBehaviour
{
    public ConnectGameLogic connectGameLogic;

    uint _numPiecesCorrect;
    int _maxNumPiecesCorrectAtStart;

    ConnectPiece[] _connectPieces;
    
	// Use this for initialization
	void Awake ()
    {
        _connectPieces = GetComponentsInChildren<ConnectPiece>();
        foreach (ConnectPiece connectPiece in _connectPieces)
        {
            connectPiece.Set = this;
        }

        // Integer division, so 5 pieces allow at most 2 correct at the start.
        _maxNumPiecesCorrectAtStart = _connectPieces.Length / 2;
	}

    void Start()
    {
        // Reshuffles until no more than half the pieces start solved; each pass turns the pieces
        // further from where the last pass left them.
        do
        {
            ShufflePiecesOrientation();
            
            // The shuffle turns without notifying the set, so the count is rebuilt here from
            // scratch.
            _numPiecesCorrect = 0;
            foreach (ConnectPiece connectPiece in _connectPieces)
            {
                if (connectPiece.IsInSolutionOrientation)
                {
                    _numPiecesCorrect++;
                }
            }
        }
        while (_numPiecesCorrect > _maxNumPiecesCorrectAtStart);
    }

    void ShufflePiecesOrientation()
    {
        System.Random rand = new System.Random();

        foreach (ConnectPiece connectPiece in _connectPieces)
        {
            // Each piece turns 0 to 3 times.
            for (int turn=rand.Next(ConnectPiece.ORIENTATION_NUMBER); turn>0; turn--)
            {
                connectPiece.TurnClockwise(false);
            }
        }
    }

    public bool IsEnabled()
    {
        return !connectGameLogic.IsGameFinished;
    }
    
    public void IncrementNumberPiecesCorrect()
    {
        _numPiecesCorrect++;

        // Win fires when the count reaches the number of pieces, for example 6 of 6.
        if (_connectPieces.Length == _numPiecesCorrect)
        {
            connectGameLogic.Win();
        }
    }
    
    public void DecrementNumberPiecesCorrect()
    {
        // ConnectPiece calls this only for a piece currently counted as correct, so the unsigned
        // count does not drop below zero through that path.
        _numPiecesCorrect--;
    }
}
