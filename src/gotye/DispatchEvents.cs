/*
 * Routes an asynchronous result or notification to the matching callback on the delegate
 * implementation held by the GotyeAPI singleton. The caller packs the payload into a
 * WorkerUserState whose Args array is positional. Args[0] is always read as the status code, while
 * the meaning and type of the later slots depend on the event code. onDispatchEvents switches on
 * that code, casts the slots to the types each callback expects, and calls it; some callbacks take
 * no status code. When no delegate is registered, a new GotyeDelegateImp receives the call
 * instead.
 */
using UnityEngine;
using System.Collections.Generic;

namespace gotye
{
	/// <summary>
	/// Carrier for the positional arguments of one event, filled by SetArgs and read by
	/// DispatchEvents.onDispatchEvents.
	/// </summary>
	public class WorkerUserState
	{
		public object[] Args; 
		public WorkerUserState()  
		{
		}

		/// <summary>
		/// Keeps the params array as Args and returns this, so building and filling fit in one
		/// expression, e.g. new WorkerUserState().SetArgs(code, user).
		/// </summary>
		public WorkerUserState SetArgs(params object[] args)
		{
			this.Args = args;
			return this;
		}
	}

	public class DispatchEvents
	{
		public DispatchEvents ()
		{		
		}

		/// <summary>
		/// userState must be non-null and Args must have at least one element. Args[0] must hold a
		/// boxed int, since unboxing another numeric type such as long throws InvalidCastException.
		/// Each case reads only the slots it needs, so Args must be long enough for that event,
		/// else IndexOutOfRangeException is thrown.
		/// </summary>
		public static void onDispatchEvents(GotyeEventCode eventCode, WorkerUserState userState)
		{
			GotyeStatusCode code = (GotyeStatusCode)(int)userState.Args[0];
			// The new instance is not stored back on GotyeAPI, so each dispatch made while no
			// delegate is registered creates another one.
			GotyeDelegateImp gotyeDelegate = GotyeAPI.GetInstance().delegateImpl;
            if (gotyeDelegate == null)
            {
                gotyeDelegate = new GotyeDelegateImp();
            }

			// There is no default branch, so an event code not listed here is ignored without
			// error.
			switch(eventCode)
			{
                case GotyeEventCode.Login:
				// Casting a null slot to a reference type yields null rather than throwing, so a
				// missing user reaches the callback as null; a slot of another type throws
				// InvalidCastException.
				gotyeDelegate.onLogin(code, (GotyeUser)userState.Args[1]);
                break;

                case GotyeEventCode.Logout:
                gotyeDelegate.onLogout(code);
                break;

                case GotyeEventCode.GetProfile:
                gotyeDelegate.onGetProfile(code, (GotyeUser)userState.Args[1]);
                break;

                case GotyeEventCode.GetUserInfo:
                gotyeDelegate.onGetUserDetail(code, (GotyeUser)userState.Args[1]);
                break;

                case GotyeEventCode.ModifyUserInfo:
                gotyeDelegate.onModifyUserInfo(code, (GotyeUser)userState.Args[1]);
                break;

                case GotyeEventCode.GetFriendList:
                // The cast needs exactly a List<GotyeUser>; a list with any other element type
                // throws InvalidCastException.
                gotyeDelegate.onGetFriendList(code, (List<GotyeUser>)userState.Args[1]);
                break;

                case GotyeEventCode.GetBlockedList:
                gotyeDelegate.onGetBlockedList(code, (List<GotyeUser>)userState.Args[1]);
                break;

                case GotyeEventCode.SearchUserList:
                if (gotyeDelegate != null)
                {
                	// Args[1] is unboxed as int, and Args[2] and Args[3] are user lists passed in
                	// that order.
                	gotyeDelegate.onSearchUserList(code, (int)userState.Args[1], (List<GotyeUser>)userState.Args[2], (List<GotyeUser>)userState.Args[3]);
			    }
			    break;

                case GotyeEventCode.AddFriend:
                if (gotyeDelegate != null)
                {
                	gotyeDelegate.onAddFriend(code, (GotyeUser)userState.Args[1]);
                }
    			break;

                case GotyeEventCode.AddBlocked:
                if (gotyeDelegate != null)
                {
                	gotyeDelegate.onAddBlocked(code, (GotyeUser)userState.Args[1]);
                }
				break;

                case GotyeEventCode.RemoveFriend:
                if (gotyeDelegate != null)
                {
                	gotyeDelegate.onRemoveFriend(code, (GotyeUser)userState.Args[1]);
                }
	
				break;

                case GotyeEventCode.RemoveBlocked:
                if (gotyeDelegate != null)
                {
                	gotyeDelegate.onRemoveBlocked(code, (GotyeUser)userState.Args[1]);
                }
				break;

                case GotyeEventCode.GetRoomList:
                if (gotyeDelegate != null)
                { 	
					gotyeDelegate.onGetRoomList(code, (int)userState.Args[1], (List<GotyeRoom>)userState.Args[2], (List<GotyeRoom>)userState.Args[3]);
                }
				break;
	
                case GotyeEventCode.EnterRoom:
			    
                if (gotyeDelegate != null)
                {
                	gotyeDelegate.onEnterRoom(code, (GotyeRoom)userState.Args[1]);
                }
				break;
	
                case GotyeEventCode.LeaveRoom:
                if (gotyeDelegate != null)
                {
                	gotyeDelegate.onLeaveRoom(code, (GotyeRoom)userState.Args[1]);
                }
				break;
	
                case GotyeEventCode.GetUserList:
                if (gotyeDelegate != null)
                { 
					// GetUserList reaches the room-member callback with the room in Args[1], an
					// int in Args[2], then two user lists.
					gotyeDelegate.onGetRoomMemberList(code, (GotyeRoom)userState.Args[1], (int)userState.Args[2], (List<GotyeUser>)userState.Args[3], (List<GotyeUser>)userState.Args[4]);
			    }
                break;

                // Both callbacks receive the same list object, the history callback first and then
                // the general message callback.
                case GotyeEventCode.GetHistoryMessageList:
                if (gotyeDelegate != null)
                {				
					gotyeDelegate.onGetHistoryMessageList(code, (List<GotyeMessage>)userState.Args[1]);
                }
                if(gotyeDelegate != null)
                {
					gotyeDelegate.onGetMessageList(code, (List<GotyeMessage>)userState.Args[1]);
                }
				break;
	
                case GotyeEventCode.SearchGroup:
                if (gotyeDelegate != null)
                { 
                	// The slot order differs from SearchUserList: the int is in Args[3] and the
                	// group lists are in Args[1] and Args[2]. So a payload of (code, listA, listB,
                	// 3) calls onSearchGroupList(code, 3, listA, listB).
                	gotyeDelegate.onSearchGroupList(code, (int)userState.Args[3], (List<GotyeGroup>)userState.Args[1], (List<GotyeGroup>)userState.Args[2]);
                }
				break;
	
                case GotyeEventCode.CreateGroup:
                if (gotyeDelegate != null)
                { 
					gotyeDelegate.onCreateGroup(code, (GotyeGroup)userState.Args[1]);
                }
				break;
	
                case GotyeEventCode.JoinGroup:
                if (gotyeDelegate != null)
                { 
					gotyeDelegate.onJoinGroup(code, (GotyeGroup)userState.Args[1]);
                }
				break;
	
                case GotyeEventCode.LeaveGroup:
                if (gotyeDelegate != null)
                { 
					gotyeDelegate.onLeaveGroup(code, (GotyeGroup)userState.Args[1]);
                }
				break;
	
                case GotyeEventCode.DismissGroup:
                if (gotyeDelegate != null)
                { 
					gotyeDelegate.onDismissGroup(code, (GotyeGroup)userState.Args[1]);
                }
				break;
	
                case GotyeEventCode.KickoutUser:
                if (gotyeDelegate != null)
                { 
					// KickoutUser goes to onKickoutGroupMember with the code, group and user. The
					// UserKickedFromGroup case below passes three object slots and no code.
					gotyeDelegate.onKickoutGroupMember(code, (GotyeGroup)userState.Args[1], (GotyeUser)userState.Args[2]);
                }
				break;
	
                case GotyeEventCode.ChangeGroupOwner:
                if (gotyeDelegate != null)
                {
					gotyeDelegate.onChangeGroupOwner(code, (GotyeGroup)userState.Args[1], (GotyeUser)userState.Args[2]);
                }
				break;
	
                // These group notifications forward only the group and user slots; Args[0] is
                // still read and cast above even though no code is passed on.
                case GotyeEventCode.UserJoinGroup:
                if (gotyeDelegate != null)
                {
					gotyeDelegate.onUserJoinGroup((GotyeGroup)userState.Args[1], (GotyeUser)userState.Args[2]);
                }
				break;
	
                case GotyeEventCode.UserLeaveGroup:
                if (gotyeDelegate != null)
                { 
					gotyeDelegate.onUserLeaveGroup((GotyeGroup)userState.Args[1], (GotyeUser)userState.Args[2]);
                }
				break;

                case GotyeEventCode.UserDismissGroup:
                if (gotyeDelegate != null)
                {
					gotyeDelegate.onUserDismissGroup((GotyeGroup)userState.Args[1], (GotyeUser)userState.Args[2]);
                }
				break;
	
                case GotyeEventCode.UserKickedFromGroup:
                if (gotyeDelegate != null)
                { 
					gotyeDelegate.onUserKickedFromGroup((GotyeGroup)userState.Args[1], (GotyeUser)userState.Args[2], (GotyeUser)userState.Args[3]);
                }
				break;
	
                case GotyeEventCode.GetGroupList:
                if (gotyeDelegate != null)
                {
					gotyeDelegate.onGetGroupList(code, (List<GotyeGroup>)userState.Args[1]);
                }
				break;
	
                case GotyeEventCode.ModifyGroupInfo:
                if (gotyeDelegate != null)
                {
					gotyeDelegate.onModifyGroupInfo(code, (GotyeGroup)userState.Args[1]);
                }
				break;
	
                case GotyeEventCode.GetGroupInfo:
                if (gotyeDelegate != null)
                {
                	gotyeDelegate.onGetGroupDetail(code, (GotyeGroup)userState.Args[1]);
                }
                break;

                case GotyeEventCode.GetGroupUserList:
                if (gotyeDelegate != null)
                {
					// Same slot layout as GetUserList, routed to the group-member callback.
					gotyeDelegate.onGetGroupMemberList(code, (GotyeGroup)userState.Args[1], (int)userState.Args[2], (List<GotyeUser>)userState.Args[3], (List<GotyeUser>)userState.Args[4]);
			    }
                break;

                case GotyeEventCode.ReceiveNotify:
                if (gotyeDelegate != null)
                { 
                	gotyeDelegate.onReceiveNotify(code, (GotyeNotify)userState.Args[1]);
                    }
				break;

                case GotyeEventCode.GetOfflineMessageList:
                if (gotyeDelegate != null)
                {
					// GetOfflineMessageList and GetOfflineMessages both end in
					// onGetOfflineMessageList with the list from Args[1].
					gotyeDelegate.onGetOfflineMessageList(code, (List<GotyeMessage>)userState.Args[1]);
                }
				break;
	
                case GotyeEventCode.SendMessage:
                if (gotyeDelegate != null)
                { 
					gotyeDelegate.onSendMessage(code, (GotyeMessage)userState.Args[1]);
                }
				break;
	
                case GotyeEventCode.ReceiveMessage:
                if (gotyeDelegate != null)
                { 
					gotyeDelegate.onReceiveMessage((GotyeMessage)userState.Args[1]);
                }
				break;

                case GotyeEventCode.DownloadMessage:
                if (gotyeDelegate != null)
                {
					gotyeDelegate.onDownloadMediaInMessage(code, (GotyeMessage)userState.Args[1]);
                }
				break;
	
                case GotyeEventCode.StartTalk:
                if (gotyeDelegate != null)
                {
 					// Args[2] is unboxed as bool, so a null there throws NullReferenceException.
 					gotyeDelegate.onStartTalk(code, (GotyeChatTarget)userState.Args[1], (bool)userState.Args[2]);
                }
				break;
				
                case GotyeEventCode.StopTalk:
				// Unlike StartTalk, both slots are null-checked: a null Args[1] means not
				// canceled, and a null Args[2] passes a null message. Args still needs three
				// elements. The canceled flag is in Args[1] and the message in Args[2], the
				// reverse of the callback's parameter order.
				if(gotyeDelegate != null)
				{
					GotyeMessage message = null;
					bool canceled = false;
					if(userState.Args[2] != null)
					{
						message = (GotyeMessage)userState.Args[2];
					}
					if(userState.Args[1] != null)
					{
						canceled = (bool)userState.Args[1];
					}
					gotyeDelegate.onStopTalk(code, canceled, message);
				}
				break;
			
                case GotyeEventCode.DownloadMedia:
                if (gotyeDelegate != null)
                { 
					gotyeDelegate.onDownloadMedia(code, (GotyeMedia)userState.Args[1]);
                }
				break;
	
                case GotyeEventCode.PlayStart:
                if (gotyeDelegate != null)
                {
					gotyeDelegate.onPlayStart(code, (GotyeMessage)userState.Args[1]);
                }
				break;
	
                case GotyeEventCode.RealPlayStart:
                if (gotyeDelegate != null)
                { 
					// RealPlayStart goes to onPlayStartReal with a room and a user rather than a
					// message.
					gotyeDelegate.onPlayStartReal(code, (GotyeRoom)userState.Args[1], (GotyeUser)userState.Args[2]);
                }
				break;
	
                case GotyeEventCode.Playing:
                if (gotyeDelegate != null)
                { 
					gotyeDelegate.onPlaying(code, (int)userState.Args[1]);
                }
				break;
	
                case GotyeEventCode.PlayStop:
                if (gotyeDelegate != null)
                {
					// onPlayStop takes no arguments, so the status code read above is dropped.
					gotyeDelegate.onPlayStop();
                }
				break;
	
                case GotyeEventCode.Report:
                if (gotyeDelegate != null)
                { 
					gotyeDelegate.onReport(code, (GotyeMessage)userState.Args[1]);
                }
				break;

                case GotyeEventCode.DecodeFinished:
                if (gotyeDelegate != null)
                {
					gotyeDelegate.onDecodeMessage(code, (GotyeMessage)userState.Args[1]);
                }
				break;
	
                case GotyeEventCode.SendNotify:
                if (gotyeDelegate != null)
                { 
					gotyeDelegate.onSendNotify(code, (GotyeNotify)userState.Args[1]);
                }
				break;
	
                case GotyeEventCode.Reconnecting:
                if (gotyeDelegate != null)
                {
					gotyeDelegate.onReconnecting(code, (GotyeUser)userState.Args[1]);
                }
				break;

                case GotyeEventCode.SetGroupMsgConfig:
                if (gotyeDelegate != null)
                {
					// Args[2] must hold a boxed int. It is unboxed and then converted to
					// GotyeGroupMsgConfig, and that conversion accepts any int, even one the enum
					// does not name.
					gotyeDelegate.onSetGroupMsgConfig(code, (GotyeGroup)userState.Args[1], 
                                                                  (GotyeGroupMsgConfig)(int)userState.Args[2]);
                }
				break;

                case GotyeEventCode.GetGroupMsgConfig:
                if (gotyeDelegate != null)
                {
					gotyeDelegate.onGetGroupMsgConfig(code, (GotyeGroup)userState.Args[1], 
                                                                  (GotyeGroupMsgConfig)(int)userState.Args[2]);
                }
				break;

                case GotyeEventCode.GetOfflineMessages:
                if (gotyeDelegate != null)
                { 
					gotyeDelegate.onGetOfflineMessageList(code, (List<GotyeMessage>)userState.Args[1]);
                }
				break;
	
                // The APNS start and stop events and the unread-count update forward only the
                // status code.
                case GotyeEventCode.StartAPNS:
                if (gotyeDelegate != null)
                {
					gotyeDelegate.onStartAPNS(code);
                }
				break;
	
                case GotyeEventCode.StopAPNS:
                if (gotyeDelegate != null)
                {
					gotyeDelegate.onStopAPNS(code);
                }
				break;

                case GotyeEventCode.UpdateUnreadMessageCount:
                if (gotyeDelegate != null)
                {
					gotyeDelegate.onUpdateUnreadMessageCount(code);
                }
				break;

                // From here to the end of the switch, every case except GetRoomDetail forwards its
                // slots without a status code.
                case GotyeEventCode.GetLocalRoomList:
                if (gotyeDelegate != null)
                {
					gotyeDelegate.onGetLocalRoomList((List<GotyeRoom>)userState.Args[1]);
                }
				break;

                case GotyeEventCode.GetRoomDetail:
                if (gotyeDelegate != null)
                {
					gotyeDelegate.onGetRoomDetail(code, (GotyeRoom)userState.Args[1]);
                }
				break;
	
                case GotyeEventCode.GetRoomStatus:
                if (gotyeDelegate != null)
                {
					// Args[2] is unboxed as bool, so it must be present and non-null.
					gotyeDelegate.onGetRoomStatus((GotyeRoom)userState.Args[1], (bool)userState.Args[2]);
                }
				break;
	
                case GotyeEventCode.GetRoomRealtimeSupport:
                if (gotyeDelegate != null)
                {
					gotyeDelegate.onGetRoomRealtimeStatus((GotyeRoom)userState.Args[1], (bool)userState.Args[2]);
                }
				break;

                case GotyeEventCode.GetUnreadNotifyCount:
                if (gotyeDelegate != null)
                {
					gotyeDelegate.onGetUnreadNotifyCount((int)userState.Args[1]);
                }
				break;

                case GotyeEventCode.GetNotifyList:
                if (gotyeDelegate != null)
                {
					gotyeDelegate.onGetNotifyList((List<GotyeNotify>)userState.Args[1]);
                }
				break;

                case GotyeEventCode.GetLastMessage:
                if (gotyeDelegate != null)
                {
					gotyeDelegate.onGetLastMessage((GotyeChatTarget)userState.Args[1], (GotyeMessage)userState.Args[2]);
                }
				break;

                case GotyeEventCode.GetSessionList:
                if (gotyeDelegate != null)
                {
					gotyeDelegate.onGetSessionList((List<GotyeChatTarget>)userState.Args[1]);
                }
				break;

                case GotyeEventCode.GetUnreadMessageCount:
                if (gotyeDelegate != null)
                {
					// The chat target comes from Args[1] and the count from Args[2].
					gotyeDelegate.onGetUnreadMessageCount((GotyeChatTarget)userState.Args[1], (int)userState.Args[2]);
                }
				break;

                case GotyeEventCode.GetTotalUnreadMessageCount:
                if (gotyeDelegate != null)
                {
					gotyeDelegate.onGetTotalUnreadMessageCount((int)userState.Args[1]);
                }
				break;

                case GotyeEventCode.GetTotalUnreadMessageCountOfTypes:
                if (gotyeDelegate != null)
                {
					// The list of chat target types is in Args[1] and the count in Args[2].
					gotyeDelegate.onGetTotalUnreadMessageCountOfTypes((List<GotyeChatTargetType>)userState.Args[1], (int)userState.Args[2]);
                }
				break;
			}
		}
	}
}
