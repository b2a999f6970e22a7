// Game server stand-in (stands in for the game's server): its settings and the state it keeps,
// public so that tests can read it (take GameServer.Lock while the server runs).
using System;
using System.Collections.Generic;
using LitJson;

namespace GameServerStub
{
    public class ServerSettings
    {
        /// <summary>Port on 127.0.0.1; 0 picks a free one.</summary>
        public int Port = 5080;
        /// <summary>Versions that must update, sent joined with '_' in the Appver header.</summary>
        public List<string> UpdateVersions = new List<string>();
        /// <summary>Config DownLoadApkUrl.</summary>
        public string ApkUrl = "";
        /// <summary>Rewarded videos an account may watch a day.</summary>
        public int VideoLimit = 20;
        /// <summary>Tokens or td_device_ids whose requests all get code 200009.</summary>
        public List<string> Refused = new List<string>();
    }

    public class Account
    {
        public string Token;
        public int Aid;
        public string DeviceId;
        /// <summary>The device block of the register or latest login request.</summary>
        public JsonData Device;
        /// <summary>Registration time, unix seconds.</summary>
        public long CreateTime;
        public int FirstEcpm;
        public bool NewUserAwarded;
        /// <summary>Ingots (元宝), in 1/10000 yuan.</summary>
        public int RemainPacket;
        /// <summary>Red packets (红包币), in 1/10000 yuan.</summary>
        public int RemainFakePacket;
        public int RewardTotalCount;
        public int RewardTodayCount;
        public bool SuperClaimedToday;
        /// <summary>Local date the daily counts belong to; a request on another date resets them.</summary>
        public DateTime CountDay;
        public int OpenCount;
        public long LastOpenTime;
        public Dictionary<string, string> GameData = new Dictionary<string, string>();
        /// <summary>Withdrawals, oldest first.</summary>
        public List<WithdrawalRecord> Withdrawals = new List<WithdrawalRecord>();
        public List<AdEventRecord> AdEvents = new List<AdEventRecord>();
    }

    public class WithdrawalRecord
    {
        /// <summary>1, 2 or 3 for an ingot withdrawal; 0 for a red-packet application.</summary>
        public int ItemId;
        /// <summary>Yuan.</summary>
        public double Amount;
        /// <summary>0 pending, 1 paid.</summary>
        public int Status;
        public string Desc;
        /// <summary>Unix seconds.</summary>
        public long Time;
    }

    public class AdEventRecord
    {
        public string TraceId;
        public string EvtType;
        public int AdType;
        public string Platform;
        public string SlotId;
        public int Ecpm;
        public long Time;
    }

    public class ReceivedRequest
    {
        public string Path;
        /// <summary>X-Auth-Token header, null when absent.</summary>
        public string Token;
        /// <summary>Decrypted JSON body; null when it did not decode (and for downloads).</summary>
        public JsonData Body;
    }
}
