/*
 * Creating any of these classes runs every listener's handler before its constructor returns, so
 * code after a `new Message...` already sees the handlers' effects. The field is set before Send,
 * so handlers read the right value. Messenger.instance must exist, which Messenger.Awake sees to,
 * and a class's name decides who hears it: renaming MessageCutGrass changes the name it is heard
 * by and the handler it calls.
 */
using UnityEngine;

// Each message delivers itself through Messenger.instance as soon as it is made.

public class MessageSwipeMovement {
    /// <summary>
    /// A grid offset taken from GameData.nDirectionalValue, as Scene.Frame sends it: with nSize 19,
    /// up is -38.
    /// </summary>
    public int nDirectionalValue;
    public MessageSwipeMovement (int nDirectionalValue) { this.nDirectionalValue = nDirectionalValue; Messenger.instance.Send (this); }
}

public class MessageClickOpenGate {
    public int nDirectionVector;
    public MessageClickOpenGate (int nDirectionVector) { this.nDirectionVector = nDirectionVector; Messenger.instance.Send (this); }
}

public class MessageDoAction {
    public int nAction;
    public MessageDoAction (int nAction) { this.nAction = nAction; Messenger.instance.Send (this); }
}

/// <summary>
/// Follow._MoveMower ignores nDirectionVector and copies the player's slot, so send this after the
/// player has moved.
/// </summary>
public class MessageMoveMower {
    public int nDirectionVector;
    public MessageMoveMower (int nDirectionVector) { this.nDirectionVector = nDirectionVector; Messenger.instance.Send (this); }
}

public class MessagePlayerMoved {
    public int nGridPosition;
    public MessagePlayerMoved (int nGridPosition) { this.nGridPosition = nGridPosition; Messenger.instance.Send (this); }
}

/// <summary>
/// Only cuts if the mower is attached and the slot holds tall grass (0).
/// </summary>
public class MessageCutGrass {
    public int nGridPosition;
    public MessageCutGrass (int nGridPosition) { this.nGridPosition = nGridPosition; Messenger.instance.Send (this); }
}

public class MessageCenterCameraOnPlayer {
    public Vector3 v3Position;
    public MessageCenterCameraOnPlayer (Vector3 v3Position) { this.v3Position = v3Position; Messenger.instance.Send (this); }
}

public class MessageAttachLawnmower {
    public bool bForceRelease;
    public MessageAttachLawnmower (bool bForceRelease) { this.bForceRelease = bForceRelease; Messenger.instance.Send (this); }
}

/// <summary>
/// SpriteController only changes the sprite frame here, not GameData.nGrid.
/// </summary>
public class MessagePlantSeed {
    public int nGridPosition;
    public MessagePlantSeed (int nGridPosition) { this.nGridPosition = nGridPosition; Messenger.instance.Send (this); }
}

/// <summary>
/// The handler writes nValue into both GameData.nGrid and the sprite frame, so it must be a grid
/// code; Follow sends 1 to cut.
/// </summary>
public class MessageChangeSpriteUV {
    public int nGridPosition;
    public int nValue;
    public MessageChangeSpriteUV (int nGridPosition, int nValue) { this.nGridPosition = nGridPosition; this.nValue = nValue; Messenger.instance.Send (this); }
}

public class MessagePlaySound {
    public string sSound;
    public MessagePlaySound (string sSound) { this.sSound = sSound; Messenger.instance.Send (this); }
}

public class MessageGotOrUsedItem {
    public string sItem;
    public MessageGotOrUsedItem (string sItem) { this.sItem = sItem; Messenger.instance.Send (this); }
}

public class MessageZoomCamera {
    public MessageZoomCamera () { Messenger.instance.Send (this); }
}
