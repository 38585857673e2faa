/// <summary>
/// Communication outcomes; IN_PROGRESS is the only value whose name lacks the DONE prefix.
/// </summary>
public enum CommResult
{
	DONE_OK,
	DONE_TIMEOUT,
	DONE_ERROR,
	DONE_NOT_LOGGED,
	IN_PROGRESS
}
