/// <summary>
/// States of GameController.currentState; nothing sets it, so it stays at Menu.
/// </summary>
public enum GameStates { Menu, Playing, Paused }
