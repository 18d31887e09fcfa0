// Stand-in for Photon PUN (Photon.Pun, Photon.Realtime): one room server and several clients in
// one process, each client with its own world (Stubs.World). Rooms and the master client, the
// callbacks, LoadLevel, network Instantiate and Destroy by prefab name, and RPCs to All,
// AllBuffered and MasterClient with buffered replay. Only the members the scripts call. Not
// Photon's code.
using System;
using System.Collections.Generic;
using System.Linq;
using Stubs;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Photon.Realtime
{
    public class Player
    {
        public string NickName = "";
        public int ActorNumber;
    }

    /// <summary>
    /// RoomOptions and TypedLobby are empty here, and JoinOrCreateRoom ignores them; in Photon,
    /// RoomOptions carry settings such as MaxPlayers, IsOpen and IsVisible for the room it creates.
    /// </summary>
    public class RoomOptions { }
    public class TypedLobby { }
}

namespace Photon.Pun
{
    using Photon.Realtime;

    /// <summary>
    /// Only three targets exist in this stub; Photon's RpcTarget also has Others, OthersBuffered
    /// and the ViaServer variants.
    /// </summary>
    public enum RpcTarget { All, MasterClient, AllBuffered }

    [AttributeUsage(AttributeTargets.Method)]
    public class PunRPC : Attribute { }

    /// <summary>
    /// There are only three callbacks here; Photon's class has many more, such as OnLeftRoom,
    /// OnPlayerEnteredRoom and OnDisconnected. This stub's LeaveRoom raises OnConnectedToMaster
    /// without OnLeftRoom, which Photon calls first.
    /// </summary>
    public class MonoBehaviourPunCallbacks : MonoBehaviour
    {
        public virtual void OnConnectedToMaster() { }
        public virtual void OnJoinedLobby() { }
        public virtual void OnJoinedRoom() { }
    }

    internal class NetObject
    {
        internal int viewId, scene;
        internal string prefab;
        internal Vector3 position;
        internal Quaternion rotation;
        internal World owner;
    }

    internal class BufferedRpc
    {
        internal int viewId;
        internal string method;
        internal object[] args;
        internal World sender;
    }

    internal class Room
    {
        internal string name;
        internal readonly List<World> players = new List<World>();
        internal World master;
        internal readonly List<NetObject> objects = new List<NetObject>();
        internal readonly List<BufferedRpc> buffer = new List<BufferedRpc>();
        internal int nextActor = 1;
        internal readonly Dictionary<World, int> nextView = new Dictionary<World, int>();
    }

    public class PhotonView : Behaviour
    {
        public int viewIdValue;
        [NonSerialized] internal World ownerWorld;

        public int ViewID
        {
            get => viewIdValue;
            set { Detached(); viewIdValue = value; if (awoken) Attached(); }
        }

        World OwnerWorld => ownerWorld ?? gameObject.world.room?.master;
        public Player Owner => OwnerWorld?.player;

        /// <summary>Asked in the current client's world: its own objects, and the scene's on the master client.</summary>
        public bool IsMine => World.current.room != null && OwnerWorld == World.current;

        public void RPC(string methodName, RpcTarget target, params object[] parameters) =>
            PhotonNetwork.Rpc(this, methodName, target, parameters);

        public static PhotonView Find(int viewID) => PhotonNetwork.GetPhotonView(viewID);

        internal override void Attached()
        {
            if (viewIdValue != 0) gameObject.world.views[viewIdValue] = this;
        }

        internal override void Detached()
        {
            if (owner != null && gameObject.world.views.TryGetValue(viewIdValue, out var v) && ReferenceEquals(v, this))
                gameObject.world.views.Remove(viewIdValue);
        }
    }

    /// <summary>Keeps each other client's copy where the owner's is, as Photon's transform sync does.</summary>
    public class PhotonTransformView : MonoBehaviour
    {
        /// <summary>
        /// Copies the owner's transform straight from the owner's world every frame, whereas Photon
        /// sends it over the network at its send rate and interpolates.
        /// </summary>
        void Update()
        {
            var pv = GetComponent<PhotonView>();
            if (pv == null || pv.IsMine || pv.ownerWorld == null) return;
            if (pv.ownerWorld.views.TryGetValue(pv.ViewID, out var original) && original)
            {
                transform.position = original.transform.position;
                transform.rotation = original.transform.rotation;
                // moving on as the owner's does, the copy's own forces do not carry it away
                var body = GetComponent<Rigidbody2D>();
                // Photon's PhotonTransformView does not touch Rigidbody2D velocity; Photon syncs
                // velocity with PhotonRigidbody2DView.
                if (body != null && original.GetComponent<Rigidbody2D>() != null) body.velocity = original.GetComponent<Rigidbody2D>().velocity;
            }
        }
    }

    public static class PhotonNetwork
    {
        static readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>();
        static World Me => World.current;

        public static Player LocalPlayer => Me.player;
        public static bool IsMasterClient => Me.room != null && Me.room.master == Me;

        internal static void Reset() => rooms.Clear();

        static void Callback(World w, Action<MonoBehaviourPunCallbacks> call)
        {
            foreach (var cb in w.FindAll<MonoBehaviourPunCallbacks>().Where(c => c.enabled).ToList()) World.Safe(() => call(cb));
        }

        public static bool ConnectUsingSettings()
        {
            var w = Me;
            w.callbacks.Add(() => Callback(w, c => c.OnConnectedToMaster()));
            return true;
        }

        public static bool JoinLobby()
        {
            var w = Me;
            w.callbacks.Add(() => Callback(w, c => c.OnJoinedLobby()));
            return true;
        }

        public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby, string[] expectedUsers = null)
        {
            var w = Me;
            if (w.room != null) return false;
            w.callbacks.Add(() =>
            {
                if (!rooms.TryGetValue(roomName, out var room)) rooms[roomName] = room = new Room { name = roomName };
                w.room = room;
                w.player.ActorNumber = room.nextActor++;
                room.players.Add(w);
                room.master ??= w;
                Replay(w, room);
                Callback(w, c => c.OnJoinedRoom());
            });
            return true;
        }

        public static bool LeaveRoom(bool becomeInactive = true)
        {
            var w = Me;
            if (w.room == null) return false;
            w.callbacks.Add(() =>
            {
                Leave(w);
                Callback(w, c => c.OnConnectedToMaster());
            });
            return true;
        }

        static void Leave(World w)
        {
            var room = w.room;
            if (room == null) return;
            room.players.Remove(w);
            foreach (var net in room.objects.Where(o => o.owner == w).ToList()) Remove(room, net.viewId, w);
            room.buffer.RemoveAll(b => b.sender == w);
            if (room.master == w) room.master = room.players.FirstOrDefault();
            if (room.players.Count == 0) rooms.Remove(room.name);
            w.room = null;
            w.player.ActorNumber = 0;
        }

        /// <summary>The scene changes at the end of the frame.</summary>
        public static void LoadLevel(int levelNumber) => Me.pendingScene = levelNumber;

        /// <summary>
        /// group and data are ignored here; in Photon, data reaches the new object's
        /// PhotonView.InstantiationData.
        /// </summary>
        public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group = 0, object[] data = null)
        {
            var w = Me;
            var room = w.room;
            if (room == null) { Debug.LogError("PhotonNetwork.Instantiate() can only instantiate objects when connected to a room"); return null; }
            if (!Host.Prefabs.TryGetValue(prefabName, out var prefab)) { Debug.LogError("Failed to Instantiate prefab: " + prefabName); return null; }
            room.nextView.TryGetValue(w, out int n);
            int views = prefab.AllInChildren<PhotonView>().Count;
            room.nextView[w] = n + views;
            var net = new NetObject { viewId = w.player.ActorNumber * 1000 + n + 1, scene = w.scene, prefab = prefabName, position = position, rotation = rotation, owner = w };
            room.objects.Add(net);
            GameObject mine = null;
            foreach (var c in Everyone(w, room))
                if (c.scene == net.scene)
                {
                    var g = Spawn(c, net);
                    if (c == w) mine = g;
                }
            return mine;
        }

        static GameObject Spawn(World w, NetObject net)
        {
            var previous = World.current;
            World.current = w;
            try
            {
                return World.Instantiate(Host.Prefabs[net.prefab], null, net.position, net.rotation, g =>
                {
                    int id = net.viewId;
                    foreach (var pv in g.AllInChildren<PhotonView>())
                    {
                        pv.ownerWorld = net.owner;
                        pv.viewIdValue = id++;
                    }
                });
            }
            finally { World.current = previous; }
        }

        public static void Destroy(PhotonView targetView)
        {
            if (!targetView) return;
            var room = Me.room;
            if (room == null) { Object.Destroy(targetView.gameObject); return; }
            if (!targetView.IsMine && !IsMasterClient) { Debug.LogError("Failed to 'network-remove' GameObject. Client is neither owner nor MasterClient: View " + targetView.ViewID); return; }
            Remove(room, targetView.ViewID, null);
        }

        public static void Destroy(GameObject targetGo) => Destroy(targetGo.GetComponent<PhotonView>());

        static void Remove(Room room, int viewId, World extra)
        {
            room.objects.RemoveAll(o => o.viewId == viewId);
            room.buffer.RemoveAll(b => b.viewId == viewId);
            foreach (var c in room.players.Append(extra).Where(c => c != null))
                if (c.views.TryGetValue(viewId, out var v) && v) Object.Destroy(v.gameObject);
        }

        public static PhotonView GetPhotonView(int viewID) => Me.views.TryGetValue(viewID, out var v) && v ? v : null;

        static IEnumerable<World> Everyone(World caller, Room room) => new[] { caller }.Concat(room.players.Where(p => p != caller)).ToList();

        internal static void Rpc(PhotonView view, string method, RpcTarget target, object[] args)
        {
            var w = Me;
            var room = w.room;
            if (room == null) { Debug.LogError("RPC method '" + method + "' not sent: the client is not in a room"); return; }
            int id = view.ViewID;
            if (target == RpcTarget.AllBuffered)
                room.buffer.Add(new BufferedRpc { viewId = id, method = method, args = args, sender = w });
            // Every client receives the call synchronously, inside RPC. In Photon only the
            // sender's own copy runs at once, and other clients get the call later over the
            // network.
            foreach (var c in target == RpcTarget.MasterClient ? new[] { room.master } : Everyone(w, room)) Deliver(c, id, method, args);
        }

        /// <summary>Runs every [PunRPC] method of that name and parameter count on the view's object, in that client's world.</summary>
        static void Deliver(World w, int viewId, string method, object[] args)
        {
            if (!w.views.TryGetValue(viewId, out var view) || !view) return;
            var previous = World.current;
            World.current = w;
            try
            {
                bool found = false;
                foreach (var mb in view.gameObject.GetComponents<MonoBehaviour>())
                    foreach (var m in RpcMethods(mb.GetType(), method, args.Length))
                    {
                        found = true;
                        World.Invoke(m, mb, args);
                    }
                if (!found) Debug.LogError("PhotonView with ID " + viewId + " has no RPC method '" + method + "' that takes " + args.Length + " argument(s)");
            }
            finally { World.current = previous; }
        }

        static readonly Dictionary<(Type, string, int), System.Reflection.MethodInfo[]> rpcCache = new Dictionary<(Type, string, int), System.Reflection.MethodInfo[]>();

        /// <summary>
        /// Matches methods by name and parameter count only; Photon also checks that the argument
        /// types fit the parameters.
        /// </summary>
        static System.Reflection.MethodInfo[] RpcMethods(Type type, string name, int count)
        {
            if (rpcCache.TryGetValue((type, name, count), out var found)) return found;
            var list = new List<System.Reflection.MethodInfo>();
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                list.AddRange(t.GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length == count && m.IsDefined(typeof(PunRPC), true)));
            return rpcCache[(type, name, count)] = list.ToArray();
        }

        static void Replay(World w, Room room)
        {
            foreach (var b in room.buffer.ToList()) Deliver(w, b.viewId, b.method, b.args);
        }

        /// <summary>A client that reaches a scene gets the room's objects of that scene, then the buffered calls.</summary>
        internal static void SceneLoaded(World w)
        {
            var room = w.room;
            if (room == null) return;
            foreach (var net in room.objects.Where(o => o.scene == w.scene).ToList()) Spawn(w, net);
            Replay(w, room);
        }
    }
}
