/*
 * Finds or starts a two-player session through Unity's legacy master server. A coroutine calls
 * refresh about once a second, five times in all. Each refresh requests the host list, which
 * arrives later through OnMasterServerEvent, so it acts on the list from an earlier request. The
 * first host with fewer than two players is joined; otherwise a server is created and registered.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]

public class NetworkControll : MonoBehaviour
{
  public NetworkView networkV;
  public HostData[] hostList;
  public Text txt;
  public int i;
  public bool connected;
  public int joined;

  /// <summary>
  /// The first refresh runs at once, with i at 1; after i reaches 5 the loop only waits.
  /// </summary>
  public virtual IEnumerator Start()
  {
    while (true)
    {
      if (i < 5)
      {
        i++;
        refresh();
      }
      yield return new WaitForSeconds(1f);
    }
  }

  public virtual void  Update()
  {
    if (Input.GetKeyDown(KeyCode.Escape))
      Application.Quit();
  }

  public virtual void  OnMasterServerEvent(MasterServerEvent msEvent)
  {
    if (msEvent == MasterServerEvent.HostListReceived)
      hostList = MasterServer.PollHostList();
  }

  public virtual void  CreateServer()
  {
    bool useNat = !Network.HavePublicAddress();
    Network.InitializeSecurity();
    // This allows one incoming connection on port 25000, and uses NAT when the machine has no
    // public address.
    Network.InitializeServer(1, 25000, useNat);
    MasterServer.RegisterHost("Mangala_TR", "Mangala_TR");
  }

  public virtual void  OnServerInitialized()
  {
    Debug.Log("Server Created");
    txt.text = txt.text + "\n" + "Server Created";
    Application.LoadLevel("OnlineScene");
  }

  public virtual void  Join(int i)
  {
    joined = i;
    Network.Connect(hostList[i]);
    Application.LoadLevel("OnlineScene");
  }

  public virtual void  OnPlayerConnected(NetworkPlayer player)
  {
    txt.text = txt.text + "\n" + "A Player Joined";
  }

  public virtual void  OnConnectedToServer()
  {
    Debug.Log("Server Joined");
    txt.text = txt.text + "\n" + "Server Joined";
    // joined is the hostList index stored by Join.
    txt.text = txt.text + "\n" + "Connected Players: " + hostList[joined].connectedPlayers;
  }

  public virtual void  refresh()
  {
    MasterServer.ClearHostList();
    MasterServer.RequestHostList("Mangala_TR");
    // hostList stays null until a host list has arrived, so the first call only sends the request.
    if (hostList != null)
    {
      if (hostList.Length > 0)
      {
        for (int i = 0; i < hostList.Length; i++)
        {
          if (hostList[i].connectedPlayers < 2)
          {
            Join(i);
            connected = true;
            break;
          }
        }
        if (connected == false)
          CreateServer();
      }
      else
        CreateServer();
    }
  }

  public virtual void  Main()
  {
  }
}
