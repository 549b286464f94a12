/// <summary>
/// Holds one player's serializable profile and match state, filled by the constructor and cleared
/// by Reset so the same instance can be reused.
/// </summary>
[System.Serializable]
public class PlayerBaseData {
	public string name = string.Empty;
	public CurrentRound roundType;
	public int index;
	public bool isMyPlayer;
	public int idAvatar;
	public int score;
	public bool isWinner;

	public PlayerBaseData() {
	}

	public PlayerBaseData(int _index, string _name, bool _isMyPlayer, int _idAvatar, int _score) {
		index = _index;
		isMyPlayer = _isMyPlayer;
		idAvatar = _idAvatar;
		score = _score;
		name = _name;
	}

	/// <summary>
	/// Restores each field to its default value except roundType, which keeps its current value.
	/// </summary>
	public void Reset() {
		index = 0;
		isMyPlayer = false;
		idAvatar = 0;
		score = 0;
		isWinner = false;
		name = string.Empty;
	}
}
