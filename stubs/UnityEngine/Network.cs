// Stand-in for the engine's legacy networking, in one process: the game's server is not rebuilt.
// The master server keeps the hosts registered during the run; connecting joins one of them.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RPCMode { AllBuffered }

	public enum MasterServerEvent { HostListReceived }

	public class NetworkPlayer { }

	public class HostData
	{
		public int connectedPlayers;
		internal string gameType;
	}

	public class NetworkView : Component
	{
		public bool isMine;

		public void RPC(string name, RPCMode mode, params object[] args)
		{
			foreach (var component in gameObject.components.ToArray())
				if (component is MonoBehaviour behaviour)
					Engine.Send(behaviour, name, args);
		}
	}

	public static class MasterServer
	{
		internal static readonly List<HostData> hosts = new List<HostData>();
		static HostData[] received = new HostData[0];

		public static void RegisterHost(string gameType, string gameName)
		{
			Network.server.gameType = gameType;
			hosts.Add(Network.server);
		}

		// Answers on the next frame, as the master server would over the network.
		public static void RequestHostList(string gameType) => Engine.nextFrame.Add(() =>
		{
			received = hosts.FindAll(h => h.gameType == gameType).ToArray();
			Engine.Broadcast("OnMasterServerEvent", MasterServerEvent.HostListReceived);
		});

		public static HostData[] PollHostList() => received;

		public static void ClearHostList() => received = new HostData[0];
	}

	public static class Network
	{
		internal static HostData server;
		static HostData joined;
		public static NetworkPlayer[] connections = new NetworkPlayer[0];

		public static bool HavePublicAddress() => true;

		public static void InitializeSecurity() { }

		public static void InitializeServer(int connections, int listenPort, bool useNat)
		{
			server = new HostData { connectedPlayers = 1 };
			Engine.Broadcast("OnServerInitialized");
		}

		public static void Connect(HostData host)
		{
			joined = host;
			host.connectedPlayers++;
			connections = new[] { new NetworkPlayer() };
			Engine.Broadcast("OnConnectedToServer");
			if (host == server)
				Engine.Broadcast("OnPlayerConnected", connections[0]);
		}

		// Leaves the joined game; a server closes, and the master server drops its host.
		public static void Disconnect()
		{
			if (joined != null)
				joined.connectedPlayers--;
			if (server != null)
				MasterServer.hosts.Remove(server);
			joined = server = null;
			connections = new NetworkPlayer[0];
		}
	}
}
