/*
 * Leaderboard statuses with explicit values zero to five; UNINITIALISED is zero.
 */
using UnityEngine;
public enum LeaderboardStatusEnum
{
    UNINITIALISED = 0,
    CONFIG_FAILED = 1,
    UNAVAILABLE = 2,
    LOADING = 3,
    SCORE_FAILED = 4,
    COMPLETE = 5
}
