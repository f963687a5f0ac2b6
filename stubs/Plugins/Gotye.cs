// Stand-in for the gotye voice and chat SDK (not its code): the types gotye/DispatchEvents.cs and
// Panel_Watch.cs name, in the namespace gotye. There is no voice or chat service behind them:
// GotyeAPI holds the delegate events are handed to, and GotyeDelegateImp's callbacks do nothing
// unless a subclass overrides them.
using System.Collections.Generic;

namespace gotye
{
    // Result of a request; DispatchEvents casts it from an int and names no value.
    public enum GotyeStatusCode
    {
    }

    // Message setting of a group; cast from an int, no value named.
    public enum GotyeGroupMsgConfig
    {
    }

    // Kind of chat target; only held in lists.
    public enum GotyeChatTargetType
    {
    }

    // The events DispatchEvents hands on to the delegate.
    public enum GotyeEventCode
    {
        Login, Logout, GetProfile, GetUserInfo, ModifyUserInfo, GetFriendList, GetBlockedList,
        SearchUserList, AddFriend, AddBlocked, RemoveFriend, RemoveBlocked, GetRoomList, EnterRoom,
        LeaveRoom, GetUserList, GetHistoryMessageList, SearchGroup, CreateGroup, JoinGroup,
        LeaveGroup, DismissGroup, KickoutUser, ChangeGroupOwner, UserJoinGroup, UserLeaveGroup,
        UserDismissGroup, UserKickedFromGroup, GetGroupList, ModifyGroupInfo, GetGroupInfo,
        GetGroupUserList, ReceiveNotify, GetOfflineMessageList, SendMessage, ReceiveMessage,
        DownloadMessage, StartTalk, StopTalk, DownloadMedia, PlayStart, RealPlayStart, Playing,
        PlayStop, Report, DecodeFinished, SendNotify, Reconnecting, SetGroupMsgConfig,
        GetGroupMsgConfig, GetOfflineMessages, StartAPNS, StopAPNS, UpdateUnreadMessageCount,
        GetLocalRoomList, GetRoomDetail, GetRoomStatus, GetRoomRealtimeSupport,
        GetUnreadNotifyCount, GetNotifyList, GetLastMessage, GetSessionList,
        GetUnreadMessageCount, GetTotalUnreadMessageCount, GetTotalUnreadMessageCountOfTypes
    }

    // Someone or something to chat with: a user, a room or a group.
    public class GotyeChatTarget
    {
    }

    public class GotyeUser : GotyeChatTarget
    {
    }

    public class GotyeRoom : GotyeChatTarget
    {
        public readonly int id;

        public GotyeRoom(int roomId) { id = roomId; }
    }

    public class GotyeGroup : GotyeChatTarget
    {
    }

    public class GotyeMessage
    {
    }

    public class GotyeNotify
    {
    }

    public class GotyeMedia
    {
    }

    public class GotyeAPI
    {
        static GotyeAPI s_instance;

        // The delegate events go to; none until the game sets one.
        public GotyeDelegateImp delegateImpl;

        public static GotyeAPI GetInstance()
        {
            if (s_instance == null) s_instance = new GotyeAPI();
            return s_instance;
        }
    }

    // The callbacks of the service's events; each does nothing here.
    public class GotyeDelegateImp
    {
        public virtual void onLogin(GotyeStatusCode code, GotyeUser user) { }
        public virtual void onLogout(GotyeStatusCode code) { }
        public virtual void onGetProfile(GotyeStatusCode code, GotyeUser user) { }
        public virtual void onGetUserDetail(GotyeStatusCode code, GotyeUser user) { }
        public virtual void onModifyUserInfo(GotyeStatusCode code, GotyeUser user) { }
        public virtual void onGetFriendList(GotyeStatusCode code, List<GotyeUser> friends) { }
        public virtual void onGetBlockedList(GotyeStatusCode code, List<GotyeUser> blocked) { }
        public virtual void onSearchUserList(GotyeStatusCode code, int pageIndex, List<GotyeUser> curPage, List<GotyeUser> allList) { }
        public virtual void onAddFriend(GotyeStatusCode code, GotyeUser user) { }
        public virtual void onAddBlocked(GotyeStatusCode code, GotyeUser user) { }
        public virtual void onRemoveFriend(GotyeStatusCode code, GotyeUser user) { }
        public virtual void onRemoveBlocked(GotyeStatusCode code, GotyeUser user) { }
        public virtual void onGetRoomList(GotyeStatusCode code, int pageIndex, List<GotyeRoom> curPage, List<GotyeRoom> allList) { }
        public virtual void onEnterRoom(GotyeStatusCode code, GotyeRoom room) { }
        public virtual void onLeaveRoom(GotyeStatusCode code, GotyeRoom room) { }
        public virtual void onGetRoomMemberList(GotyeStatusCode code, GotyeRoom room, int pageIndex, List<GotyeUser> curPage, List<GotyeUser> allList) { }
        public virtual void onGetHistoryMessageList(GotyeStatusCode code, List<GotyeMessage> list) { }
        public virtual void onGetMessageList(GotyeStatusCode code, List<GotyeMessage> list) { }
        public virtual void onSearchGroupList(GotyeStatusCode code, int pageIndex, List<GotyeGroup> curPage, List<GotyeGroup> allList) { }
        public virtual void onCreateGroup(GotyeStatusCode code, GotyeGroup group) { }
        public virtual void onJoinGroup(GotyeStatusCode code, GotyeGroup group) { }
        public virtual void onLeaveGroup(GotyeStatusCode code, GotyeGroup group) { }
        public virtual void onDismissGroup(GotyeStatusCode code, GotyeGroup group) { }
        public virtual void onKickoutGroupMember(GotyeStatusCode code, GotyeGroup group, GotyeUser user) { }
        public virtual void onChangeGroupOwner(GotyeStatusCode code, GotyeGroup group, GotyeUser user) { }
        public virtual void onUserJoinGroup(GotyeGroup group, GotyeUser user) { }
        public virtual void onUserLeaveGroup(GotyeGroup group, GotyeUser user) { }
        public virtual void onUserDismissGroup(GotyeGroup group, GotyeUser user) { }
        public virtual void onUserKickedFromGroup(GotyeGroup group, GotyeUser kicked, GotyeUser actor) { }
        public virtual void onGetGroupList(GotyeStatusCode code, List<GotyeGroup> list) { }
        public virtual void onModifyGroupInfo(GotyeStatusCode code, GotyeGroup group) { }
        public virtual void onGetGroupDetail(GotyeStatusCode code, GotyeGroup group) { }
        public virtual void onGetGroupMemberList(GotyeStatusCode code, GotyeGroup group, int pageIndex, List<GotyeUser> curPage, List<GotyeUser> allList) { }
        public virtual void onReceiveNotify(GotyeStatusCode code, GotyeNotify notify) { }
        public virtual void onGetOfflineMessageList(GotyeStatusCode code, List<GotyeMessage> list) { }
        public virtual void onSendMessage(GotyeStatusCode code, GotyeMessage message) { }
        public virtual void onReceiveMessage(GotyeMessage message) { }
        public virtual void onDownloadMediaInMessage(GotyeStatusCode code, GotyeMessage message) { }
        public virtual void onStartTalk(GotyeStatusCode code, GotyeChatTarget target, bool isRealTime) { }
        public virtual void onStopTalk(GotyeStatusCode code, bool canceled, GotyeMessage message) { }
        public virtual void onDownloadMedia(GotyeStatusCode code, GotyeMedia media) { }
        public virtual void onPlayStart(GotyeStatusCode code, GotyeMessage message) { }
        public virtual void onPlayStartReal(GotyeStatusCode code, GotyeRoom room, GotyeUser who) { }
        public virtual void onPlaying(GotyeStatusCode code, int position) { }
        public virtual void onPlayStop() { }
        public virtual void onReport(GotyeStatusCode code, GotyeMessage message) { }
        public virtual void onDecodeMessage(GotyeStatusCode code, GotyeMessage message) { }
        public virtual void onSendNotify(GotyeStatusCode code, GotyeNotify notify) { }
        public virtual void onReconnecting(GotyeStatusCode code, GotyeUser user) { }
        public virtual void onSetGroupMsgConfig(GotyeStatusCode code, GotyeGroup group, GotyeGroupMsgConfig config) { }
        public virtual void onGetGroupMsgConfig(GotyeStatusCode code, GotyeGroup group, GotyeGroupMsgConfig config) { }
        public virtual void onStartAPNS(GotyeStatusCode code) { }
        public virtual void onStopAPNS(GotyeStatusCode code) { }
        public virtual void onUpdateUnreadMessageCount(GotyeStatusCode code) { }
        public virtual void onGetLocalRoomList(List<GotyeRoom> rooms) { }
        public virtual void onGetRoomDetail(GotyeStatusCode code, GotyeRoom room) { }
        public virtual void onGetRoomStatus(GotyeRoom room, bool inRoom) { }
        public virtual void onGetRoomRealtimeStatus(GotyeRoom room, bool support) { }
        public virtual void onGetUnreadNotifyCount(int count) { }
        public virtual void onGetNotifyList(List<GotyeNotify> notifies) { }
        public virtual void onGetLastMessage(GotyeChatTarget target, GotyeMessage message) { }
        public virtual void onGetSessionList(List<GotyeChatTarget> sessions) { }
        public virtual void onGetUnreadMessageCount(GotyeChatTarget target, int count) { }
        public virtual void onGetTotalUnreadMessageCount(int count) { }
        public virtual void onGetTotalUnreadMessageCountOfTypes(List<GotyeChatTargetType> types, int count) { }
    }
}
