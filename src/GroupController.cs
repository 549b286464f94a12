/*
 * Holds the player slots of one tournament group.
 */
using UnityEngine;

public class GroupController : MonoBehaviour
{
    public PlayerBaseTournament[] listPlayer;
}
