/// <summary>
/// Challenge states; Invalid is 0, the default for an unset value.
/// </summary>
public enum GameCenterChallengeState
{
    Invalid,
    Pending,
    Completed,
    Declined
}
