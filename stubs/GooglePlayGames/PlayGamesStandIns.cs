// Stand-in for the Play Games plugin and the Android games API it wraps: the types that
// src/GooglePlayGames and src/Com name but do not hold. The sign-in service is not rebuilt and
// nothing calls these, so they are empty types that let the interface files build.

namespace GooglePlayGames
{
    public class PlayGamesLocalUser
    {
        public class PlayerStats { }
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum ResponseStatus { }

    public enum CommonStatusCodes { }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public struct SavedGameMetadataUpdate { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation { }

    public class TurnBasedMatch { }
}

namespace GooglePlayGames.BasicApi.Nearby
{
    public struct EndpointDetails { }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration { }
}

namespace GooglePlayGames.OurUtils
{
    public interface TokenClient { }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public interface Status { }

    public interface PendingResult<R> { }

    public interface GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public interface PlayerStats { }

    public class Stats_LoadPlayerStatsResultObject { }
}
