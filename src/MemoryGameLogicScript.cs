/*
 * Uses the shared mini-game flow unchanged, and the memory tile set calls its Win.
 */
using UnityEngine;

public class MemoryGameLogicScript : MiniGameLogic 
{
}
