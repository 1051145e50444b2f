/*
 * Delegate signatures for the friend picker: dismissal, the user ids of sent invites, or the
 * picked user ids.
 */
using System;
using System.Collections.Generic;

namespace FriendPickerCallBackLib
{
    public delegate void onDismiss();
    public delegate void onInviteSent(List<String> userIds);
    public delegate void onPicked(List<String> pickedUserIds);
}
