/// <summary>
/// The enemy robot, which LevelManager makes. Its life and stamina are kept as the player's are.
/// </summary>
public class AiMecanimScript : playerStatus {
}
