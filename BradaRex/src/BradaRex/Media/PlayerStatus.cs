/*
 * Player states with Error at -1 and the rest counting from 0, plus status-change and error
 * handlers.
 */
namespace BradaRex.Media {
    public enum PlayerStatus { Error = -1, Unknown, NoMedia, Loading, Stopped,  Playing, Paused, Searching }
    public delegate void PlayerStatusHandler(object sender, PlayerStatus status, PlayerStatus last);
    public delegate void PlayerErrorHandler(object sender, int ID, string msg);
}
