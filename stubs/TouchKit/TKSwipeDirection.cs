// Stand-in of the TouchKit gesture library (not TouchKit): the directions a swipe recognizer accepts.
[System.Flags]
public enum TKSwipeDirection
{
	Left = 1 << 0,
	Right = 1 << 1,
	Up = 1 << 2,
	Down = 1 << 3,
}
