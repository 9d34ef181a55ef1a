/*
 * Gives the connect puzzle its own MiniGameLogic type without adding any members.
 */
using UnityEngine;

public class ConnectGameLogic : MiniGameLogic
{
}
