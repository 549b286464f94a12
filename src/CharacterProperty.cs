/// <summary>
/// Serializable tuning and live state for one character, including its field side.
/// </summary>
[System.Serializable]
public class CharacterProperty {
	public float moveSpeed;
	public float jumpForce;
	public float kickForce;
	public EnumsManager.State state;
	public EnumsManager.FieldPlay field;
	public EnumsManager.MoveDirection direction;
}
