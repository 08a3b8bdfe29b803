/*
 * Lets callers raise a GameSparks socket's open, close, error and message events.
 */
namespace GameSparks.Platforms
{
	public interface IControlledWebSocket:IGameSparksWebSocket
	{
		void TriggerOnClose();
		void TriggerOnOpen();
		void TriggerOnError(string message);
		void TriggerOnMessage(string message);
		bool Update();
		int SocketId { get; }
	}
}
