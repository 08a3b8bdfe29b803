/*
 * A GameSparks timer advanced by tick counts passed to Update.
 */
using System;
namespace GameSparks.Platforms
{
	public interface IControlledTimer : IGameSparksTimer
	{
		void Update(Int64 ticks);

	}

}
