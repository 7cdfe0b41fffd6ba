/*
 * Moves the player around a grid of cells and handles the actions the player can take there. Key
 * presses and swipe messages become direction values, which MovementControl checks against
 * GameData.nGrid before MovementGoodToGo shifts the transform, updates nGridPosition and creates
 * follow-up messages. A step spans two cells, and the cell halfway along a step holds whatever
 * separates two standing cells, such as a gate. Player state lives in static fields shared with
 * other classes, and GetAdjacentGrid copies the cells around the player into SpriteController. The
 * action key, DoAction and the gate handler share the same effects: chopping the faced tree,
 * planting a seed on the current cell, and hitching or unhitching the lawnmower on its cell.
 */
using UnityEngine;

[System.Serializable]
public class Movement : MonoBehaviour {
    /// <summary>
    /// Captured from GameData.nSize when the component is constructed; the methods below read
    /// GameData.nSize directly.
    /// </summary>
    public int nSize = GameData.nSize;
    /// <summary>
    /// Index of the player's cell in GameData.nGrid, read row-major: row is nGridPosition /
    /// GameData.nSize and column is nGridPosition % GameData.nSize, as the draw-layer formula uses
    /// them.
    /// </summary>
    [System.NonSerialized] public static int nGridPosition;
    /// <summary>
    /// Set true after each completed step in MovementGoodToGo; nothing in this class sets it back
    /// to false.
    /// </summary>
    [System.NonSerialized] public static bool bHasMoved;
    /// <summary>
    /// Cleared at the end of every MovementControl call, whether or not a step happened.
    /// </summary>
    [System.NonSerialized] public static bool bMoving;
    /// <summary>
    /// Direction value the player last turned to; added to nGridPosition it gives the faced cell
    /// used for chopping trees.
    /// </summary>
    [System.NonSerialized] public static int nFacingDirection = 1;

    /// <summary>
    /// Assigned from GameData.goPlayerObject once, when the static fields are initialised, so a
    /// later reassignment of the GameData field is not reflected here.
    /// </summary>
    [System.NonSerialized] public static GameObject goPlayerObject = GameData.goPlayerObject;
    /// <summary>
    /// True while the player pushes the lawnmower; it changes which target value blocks a step and
    /// makes every step also create MessageMoveMower.
    /// </summary>
    [System.NonSerialized] public static bool bMoveMower;
    public bool bHaveAxe = true;

    public Camera goCamera;

    /// <summary>
    /// Cells around the player for sprite colouring, rebuilt by GetAdjacentGrid: slots 0-7 always,
    /// 8-19 only at night, 20-43 only at night with the torch; any slot not filled stays -1.
    /// </summary>
    [System.NonSerialized] public static int[] nAdjacentGrid = new int[44];

    public void Awake () {
    
    }

    public void Start () {
        // Registers this component with Messenger.instance under three message names.
        Messenger.instance.Listen ("clickOpenGate", this);
        Messenger.instance.Listen ("swipeMovement", this);
        Messenger.instance.Listen ("doAction", this);
    }

    public void Update () {
        // Polled every frame; the conditions inside DetectKeyInputs decide whether any input is
        // acted on.
        DetectKeyInputs ();
    }

    public void DetectKeyInputs() {
        // Key input counts only in game state 11, at time scale exactly 1, after the tutorial and
        // once spawning has finished. The direction keys form an else-if chain, so at most one
        // step per frame, but the action key is tested on its own and can fire in the same frame
        // as a step.
        if (GameData.nGameState == 11 && Time.timeScale == 1 && GameData.bTutorialDone && Spawner.bSpawningCompleted) {
            //horizontal movement
            if (Input.GetButtonDown ("Right")) {
                // Index 1 of nDirectionalValue is right, 3 is left, 0 is up and 2 is down, the
                // same order MovementControl and MovementGoodToGo test.
                MovementControl (GameData.nDirectionalValue [1]);
            } else if (Input.GetButtonDown ("Left")) {
                MovementControl (GameData.nDirectionalValue [3]);
                //vertical movement
            } else if (Input.GetButtonDown ("Up")) {
                MovementControl (GameData.nDirectionalValue [0]);
            } else if (Input.GetButtonDown ("Down")) {
                MovementControl (GameData.nDirectionalValue [2]);
            }

            //action buttons
            if (Input.GetButtonDown ("Space") && Input.touchCount != 2) { //do action depending on situation
                // The action is skipped while exactly two touches are down.
                DoSpacebar ();
            }
        }
    }

    public void _SwipeMovement(MessageSwipeMovement msg){
        // Swipes skip DetectKeyInputs, so only MovementControl's own checks apply: the tutorial,
        // spawning and exact time-scale conditions are not tested for them.
        MovementControl (msg.nDirectionalValue);
    }

    /// <summary>
    /// Checks a requested direction and, when it is allowed, turns the player and then steps,
    /// creates a gate message or does nothing, depending on the cell halfway along the step.
    /// nDirectionVector stays 0 when the value matches no direction or its bounds check fails,
    /// which skips everything except the bMoving reset at the end.
    /// </summary>
    public void MovementControl(int nButtonDirection){
        int nDirectionVector = 0;

        // Input is also ignored while paused (time scale 0) and once nLevelComplete is no longer
        // -1.
        if (GameData.nGameState == 11 && Time.timeScale > 0 && GameData.nLevelComplete == -1) {

            //check for w/e way the player decides to go
            if (nButtonDirection == GameData.nDirectionalValue [1] && nGridPosition % GameData.nSize + GameData.nDirectionalValue [1] < GameData.nSize && GameData.nGrid [nGridPosition + GameData.nDirectionalValue [1]] != -9) { //right
                nDirectionVector = GameData.nDirectionalValue [1];
            } else if (nButtonDirection == GameData.nDirectionalValue [3] && nGridPosition % GameData.nSize + GameData.nDirectionalValue [3] >= 0 && GameData.nGrid [nGridPosition + GameData.nDirectionalValue [3]] != -9) { //left
                nDirectionVector = GameData.nDirectionalValue [3];
            } else if (nButtonDirection == GameData.nDirectionalValue [0] && nGridPosition / GameData.nSize - 2 >= 0 && GameData.nGrid [nGridPosition + GameData.nDirectionalValue [0]] != -9) { //up
                nDirectionVector = GameData.nDirectionalValue [0];
            } else if (nButtonDirection == GameData.nDirectionalValue [2] && nGridPosition + GameData.nDirectionalValue [2] < Mathf.Pow (GameData.nSize, 2) && GameData.nGrid [nGridPosition + GameData.nDirectionalValue [2]] != -9) { //down
                nDirectionVector = GameData.nDirectionalValue [2];
            }

            //finally move the player here
            if (nDirectionVector != 0) { //if the player moves...
                // Turning happens before the step is judged, so a refused step still changes the
                // faced cell.
                TurnMe (nDirectionVector); //have the player face the direction they're moving 

                // nDirectionVector / 2 is the cell between the current and target cells. A step
                // goes ahead only when that cell is -9, while -4 (needs a key) or -5 there is
                // passed to _ClickOpenGate instead.
                if (GameData.nGrid[nGridPosition + nDirectionVector/2] == -9) { //ok to move through grass
                        // A negative target value refuses the step.
                        if (GameData.nGrid [nGridPosition + nDirectionVector] >= 0) { // if the next grid val is grass
                            if (bMoveMower) {
                                // While pushing the mower a target value of 3 blocks the step;
                                // without the mower a value of 2 blocks it instead.
                                if (GameData.nGrid [nGridPosition + nDirectionVector] == 3) {
                                    //do nothing
                                } else {
                                
				    // The player is moved first, then MessageMoveMower is created with the same
				    // direction value.
				    MovementGoodToGo (nDirectionVector);
				
				    new MessageMoveMower(nDirectionVector);
				
                                }
                            } else { // move the player now
                                if(GameData.nGrid[nGridPosition + nDirectionVector] == 2){
                                    //do nothing
                                } else {
                                    MovementGoodToGo (nDirectionVector);
                                }
                            }
                        }
                } else if(GameData.nGrid[nGridPosition + nDirectionVector/2] == -4 || GameData.nGrid[nGridPosition + nDirectionVector/2] == -5){
                    new MessageClickOpenGate(nDirectionVector);
                }

                // The sprite is set for every accepted direction, including refused steps and gate
                // bumps.
                SpriteController.HandlePlayerSprites (nDirectionVector); //change the player sprite to the proper direction
            }
        }

        bMoving = false; //make it so that the player can input button presses again
    }

    /// <summary>
    /// Records the new facing; the comparison only avoids a redundant assignment.
    /// </summary>
    public void TurnMe(int nDir){
        if (nDir != nFacingDirection) {
            nFacingDirection = nDir;
        }
    }
    
    /// <summary>
    /// Moves the transform one diagonal screen step and updates everything tied to the grid
    /// position. x changes by nStepSizeX * nStepSizeY and y by nStepSizeX * nDirection, giving up
    /// (+8, +4), right (+8, -4), down (-8, -4) and left (-8, +4). nDir must equal one of the four
    /// direction values for the transform to move; nGridPosition is changed by nDir regardless.
    /// </summary>
    public void MovementGoodToGo(int nDir){
        int nStepSizeX = 4; //4 because 2 spaces * 2 sides
        int nStepSizeY = 0;
        int nDirection = 0;
        float pos = 0;
        
        //determine x and y step
        if (nDir == GameData.nDirectionalValue [0]) { //up
            nStepSizeY = 2;
            nDirection = 1;
        } else if (nDir == GameData.nDirectionalValue [1]) { //right
            nStepSizeY = 2;
            nDirection = -1;
        } else if (nDir == GameData.nDirectionalValue [2]) { //down
            nStepSizeY = -2;
            nDirection = -1;
        } else if (nDir == GameData.nDirectionalValue [3]) { //left
            nStepSizeY = -2;
            nDirection = 1;
        }
        
        //set the new floating pos of the player
        pos = transform.position.x + (nStepSizeX * nStepSizeY);
        transform.position = new Vector3 (pos, transform.position.y, transform.position.z); //move the player to the new position
        pos = transform.position.y + (nStepSizeX * nDirection);
        transform.position = new Vector3 (transform.position.x, pos, transform.position.z); //move the player to the new position
        
        //set the new actual position of the player
        nGridPosition += nDir; //make the player move
        
        // Layer rises by 10 per row and per column and always ends in 9; for nSize 9 at index 20,
        // row 2 and column 2 give (3 + 3) * 10 + 9 = 69.
        int nLayer = (nGridPosition / GameData.nSize + 1 + (nGridPosition % GameData.nSize + 1)) * 10 + 9;
        
        GameData.goPlayerSprite.drawLayer = nLayer;
        
        //set the bool to true
        bHasMoved = true;
        
        // These messages are created after nGridPosition changes, so they carry the new cell; the
        // camera message carries the already moved transform position.
        new MessagePlayerMoved(nGridPosition);
        
        new MessageCutGrass(nGridPosition);
        
        new MessageCenterCameraOnPlayer(transform.position);

        // The old tint is cleared before the cells around the new position are coloured.
        SpriteController.CleanColor();
        SpriteController.ProcessAdjacentSpriteColor();

        SpriteController.SM.SortDrawingOrder();
        // Refreshes the lawnmower button now that the player may have left or reached the mower's
        // cell.
        LawnmowerUIButton();

        Playtomic.Log.CustomMetric ("Steps Taken");
        // PlayerPrefs.GetInt returns 0 for a missing key, so the first step stores 1.
        PlayerPrefs.SetInt ("Steps Taken", PlayerPrefs.GetInt ("Steps Taken") + 1);
    }       

    /// <summary>
    /// Derives the lawnmower button from shared state: state 2 while pushing, state 1 when standing
    /// on the mower's cell (Follow.nGridPosition), otherwise state 0 and disabled.
    /// </summary>
    public static void LawnmowerUIButton(){
        if (bMoveMower == true) {
            GUIController.lawnmowerButton.disabled = false;
            GUIController.lawnmowerButton.state = 2;
        } else if(nGridPosition == Follow.nGridPosition){
            GUIController.lawnmowerButton.disabled = false;
            GUIController.lawnmowerButton.state = 1;
        } else {
            GUIController.lawnmowerButton.state = 0;
            GUIController.lawnmowerButton.disabled = true;
        }
    }

    /// <summary>
    /// Works only when the player stands on the mower's cell. bForceRelease makes it detach instead
    /// of toggling. Unlike DoAction it creates no MessageAttachLawnmower and leaves the button's
    /// disabled flag as it is.
    /// </summary>
    public void _AttachLawnMower(MessageAttachLawnmower msg){
        if (nGridPosition == Follow.nGridPosition) {
            if(bMoveMower == true || msg.bForceRelease){
                bMoveMower = false;
                SpriteController.HandlePlayerSprites (nFacingDirection);
                GUIController.lawnmowerButton.state = 1;
                
            }else{
                bMoveMower = true;
                // Hitching cuts the grass under the player at once, before any step.
                new MessageCutGrass(nGridPosition);
                SpriteController.HandlePlayerSprites (nFacingDirection);
                GUIController.lawnmowerButton.state = 2;
            }
        }
    }
    
    public void _DoAction(MessageDoAction msg){
        DoAction(msg.nAction);
    }
    
    /// <summary>
    /// nAction 0 toggles the mower, 1 plants a seed and 2 chops the faced tree; any other value
    /// does nothing.
    /// </summary>
    public void DoAction(int nAction){
        // The faced cell is a full step away, the same offset that movement uses.
        int nFacingGrid = nGridPosition + nFacingDirection;
        
        if (nAction == 0) {
            if (nGridPosition == Follow.nGridPosition) {
                if (bMoveMower == true) {
                    bMoveMower = false;
                    SpriteController.HandlePlayerSprites (nFacingDirection);
                    GUIController.lawnmowerButton.state = 1;
                    
                }else{
                    bMoveMower = true;
                    new MessageCutGrass(nGridPosition);
                    SpriteController.HandlePlayerSprites (nFacingDirection);
                    GUIController.lawnmowerButton.state = 2;
                }
                // Toggling here also creates MessageAttachLawnmower(false).
                new MessageAttachLawnmower (false);
            } 
        }else if (nAction == 1) {
            // Planting needs the current cell to hold 3 and at least one seed; the cell is set to
            // 0 before MessagePlantSeed is created.
            if (GameData.nGrid [nGridPosition] == 3 && GameData.nSeeds > 0) {
                GameData.nSeeds--;
                GameData.nGrid [nGridPosition] = 0;
                new MessagePlantSeed (nGridPosition); //sets it to dark grass
                Playtomic.Log.CustomMetric ("Seeds Planted");
                PlayerPrefs.SetInt ("Seeds Planted", PlayerPrefs.GetInt ("Seeds Planted") + 1);
            }
        }
        
        
        // Chopping needs the axe, a faced index inside the grid, a grid value of -1 and an object
        // tagged Tree at that index in Spawner.tInstance. The cell itself is changed by
        // MessageChangeSpriteUV with 0, not written here.
        if (nAction == 2 && GameData.bAxe && nFacingGrid < GameData.nGrid.Length && nFacingGrid >= 0 && GameData.nGrid [nFacingGrid] == -1 && Spawner.tInstance [nFacingGrid].tag == "Tree") {
            new MessageChangeSpriteUV (nFacingGrid, 0);
            Playtomic.Log.CustomMetric ("Trees Chopped");
            PlayerPrefs.SetInt ("Trees Chopped", PlayerPrefs.GetInt ("Trees Chopped") + 1);
        }
    }
    

    //check if the player is chopping the tree in front of him with the axe,
    //planting a seed on his grass space, or toggling the lawnmower
    public void DoSpacebar(){
        
        // Tries chopping, then planting, then the mower toggle, and does at most one. When the axe
        // and grid checks pass but the faced object is not tagged Tree, nothing else is tried.
        int nFacingGrid = nGridPosition + nFacingDirection;
        
        if (GameData.bAxe && nFacingGrid < GameData.nGrid.Length && nFacingGrid >= 0 && GameData.nGrid [nFacingGrid] == -1) { //if the player has the axe and the grid value of the position he's looking at is a tree...
            if (Spawner.tInstance [nFacingGrid].tag == "Tree") { // Delete tree from both grid and tag
                new MessageChangeSpriteUV (nFacingGrid, 0);
                Playtomic.Log.CustomMetric ("Trees Chopped");
                PlayerPrefs.SetInt ("Trees Chopped", PlayerPrefs.GetInt ("Trees Chopped") + 1);
            }
        } else if (GameData.nGrid [nGridPosition] == 3 && GameData.nSeeds > 0) {
            GameData.nSeeds--;
            GameData.nGrid [nGridPosition] = 0;
            new MessagePlantSeed (nGridPosition); //sets it to dark grass
            Playtomic.Log.CustomMetric ("Seeds Planted");
            PlayerPrefs.SetInt ("Seeds Planted", PlayerPrefs.GetInt ("Seeds Planted") + 1);
        } else if (nGridPosition == Follow.nGridPosition) {
            if (bMoveMower == true) {
                bMoveMower = false;
                SpriteController.HandlePlayerSprites (nFacingDirection);
                GUIController.lawnmowerButton.state = 1;
                
            }else{
                bMoveMower = true;
                new MessageCutGrass(nGridPosition);
                SpriteController.HandlePlayerSprites (nFacingDirection);
                GUIController.lawnmowerButton.state = 2;
            }
            new MessageAttachLawnmower (false);
        }
    }
    
    /// <summary>
    /// Reacts to the cell between the player and the step target. A -5 gate may open from one side
    /// only; a -4 gate opens by using one key, and with no keys nothing happens. Any other middle
    /// value, unless two touches are down, zooms the camera and runs actions 2, 0 and 1 in that
    /// order, so one call can chop, toggle the mower and plant.
    /// </summary>
    public void _ClickOpenGate(MessageClickOpenGate msg){
        if(GameData.nGrid[nGridPosition + msg.nDirectionVector/2] == -5){
            int nNewDir = Functions.FacingToDirection(msg.nDirectionVector);
            // Reads the facing stored on the gate's BehaviorGrass component.
            // Functions.FacingToDirection maps to the same 0-3 scale.
            int nOldDir = ((BehaviorGrass)Spawner.tInstance[nGridPosition + msg.nDirectionVector/2].GetComponent(typeof(BehaviorGrass))).nDirection;

            // The gate opens only when its stored direction is opposite the step: for nNewDir 1,
            // nOldDir must be (1 + 2) % 4 = 3.
            if(nOldDir == (nNewDir + 2) % 4){
                // Setting the middle cell to -9 lets MovementControl step across it on the next
                // try.
                new MessageChangeSpriteUV(nGridPosition + msg.nDirectionVector/2, -9);
                new MessagePlaySound("Gate");
                Playtomic.Log.CustomMetric ("Gates Opened");
                PlayerPrefs.SetInt ("Gates Opened", PlayerPrefs.GetInt ("Gates Opened") + 1);
            }
        }else if(GameData.nGrid[nGridPosition + msg.nDirectionVector/2] == -4){
            if(GameData.nKeys > 0){
                new MessageChangeSpriteUV(nGridPosition + msg.nDirectionVector/2, -9);
                GameData.nKeys--;
                new MessageGotOrUsedItem("Key");
                new MessagePlaySound("LockedGateSwing");
                Playtomic.Log.CustomMetric ("Gates Opened");
                PlayerPrefs.SetInt ("Gates Opened", PlayerPrefs.GetInt ("Gates Opened") + 1);
            }
        }else if(Input.touchCount != 2){
            new MessageZoomCamera();
            DoAction(2);
            DoAction(0);
            DoAction(1);
        }
    }

    /// <summary>
    /// Rebuilds nAdjacentGrid around nGridPosition and copies it into
    /// SpriteController.nColorCleanUp, which must hold at least 44 entries. Every slot is reset to
    /// -1 first, so nothing from the previous position remains.
    /// </summary>
    public static void GetAdjacentGrid(){

        for (int i = 0; i < nAdjacentGrid.Length; i++) { //for each weahther block position
            nAdjacentGrid [i] = -1; //each one is default blocked out
        }

        // Slots 0-3 hold the four neighbouring standing cells and 4-7 the cells halfway to them; a
        // halfway cell is kept only when it is not -9.
        if (nGridPosition + GameData.nDirectionalValue [0] >= 0) { //if upperleft block isn't a border
            nAdjacentGrid [0] = nGridPosition + GameData.nDirectionalValue [0]; //record the upperleft block
            if (GameData.nGrid [nGridPosition + GameData.nDirectionalValue [0] / 2] != -9) { //if the grid between this and the player isnt a border
                nAdjacentGrid [4] = nGridPosition + GameData.nDirectionalValue [0] / 2; //add that to the list of "drawable" blocks
            }
        }

        // Column at most nSize - 3 leaves room for two more columns to the right; for nSize 9 that
        // means column 6 or less.
        if (nGridPosition % GameData.nSize <= GameData.nSize - 3) { //if upperright block isn't a border
            nAdjacentGrid [1] = nGridPosition + GameData.nDirectionalValue [1];
            if (GameData.nGrid [nGridPosition + GameData.nDirectionalValue [1] / 2] != -9) {
                nAdjacentGrid [5] = nGridPosition + GameData.nDirectionalValue [1] / 2;
            }
        }

        // The down neighbour is kept only when its index is below nSize squared.
        if ((nGridPosition + GameData.nDirectionalValue [2] < Mathf.Pow (GameData.nSize, 2))) { //lowerright
            nAdjacentGrid [2] = nGridPosition + GameData.nDirectionalValue [2];
            if (GameData.nGrid [nGridPosition + GameData.nDirectionalValue [2] / 2] != -9) {
                nAdjacentGrid [6] = nGridPosition + GameData.nDirectionalValue [2] / 2;
            }
        }

        // Column 2 or more leaves room for two columns to the left.
        if (nGridPosition % GameData.nSize >= 2) { //lowerleft
            nAdjacentGrid [3] = nGridPosition + GameData.nDirectionalValue [3];
            if (GameData.nGrid [nGridPosition + GameData.nDirectionalValue [3] / 2] != -9) {
                nAdjacentGrid [7] = nGridPosition + GameData.nDirectionalValue [3] / 2;
            }
        }

        //by this point, only tiles that are next to the player will be recorded in nAdjacentGrid
        //also the tiles between them and the player are recorded

        if (GameData.nNightMode != 0) { // if it is night time

        //there are 3 reasons why I'm keeping all four conditions explicitly separate: faster comparison, more room for customization, and my own sanity

            int nRecorder; //thrower variable for faster comparison


            //upper left
            if ((nGridPosition + GameData.nDirectionalValue [0]) % GameData.nSize >= 2) {
                // At night, slots 8-11 take the four corner cells reached by combining two
                // neighbouring directions, and slots 12-19 the halfway cells leading to them, each
                // halfway cell kept only if it is inside the grid and not -9.
                nAdjacentGrid [8] = nGridPosition + GameData.nDirectionalValue [0] + GameData.nDirectionalValue [3];
                nRecorder = nGridPosition + GameData.nDirectionalValue [3] + GameData.nDirectionalValue [0] / 2;
                if (nRecorder >= 0 && nRecorder < GameData.nGrid.Length && GameData.nGrid [nRecorder] != -9) {
                    nAdjacentGrid [19] = nRecorder;
                }
                nRecorder = nGridPosition + GameData.nDirectionalValue [0] + GameData.nDirectionalValue [3] / 2;
                if (nRecorder >= 0 && nRecorder < GameData.nGrid.Length && GameData.nGrid [nRecorder] != -9) {
                    nAdjacentGrid [12] = nRecorder;
                }
            }

            //upper right
            if (nGridPosition + GameData.nDirectionalValue [0] >= 0 && nGridPosition % GameData.nSize <= GameData.nSize - 3) {
                nAdjacentGrid [9] = nGridPosition + GameData.nDirectionalValue [0] + GameData.nDirectionalValue [1];
                nRecorder = nGridPosition + GameData.nDirectionalValue [0] + GameData.nDirectionalValue [1] / 2;
                if (nRecorder >= 0 && nRecorder < GameData.nGrid.Length && GameData.nGrid [nRecorder] != -9) {
                    nAdjacentGrid [13] = nRecorder;
                }
                nRecorder = nGridPosition + GameData.nDirectionalValue [1] + GameData.nDirectionalValue [0] / 2;
                if (nRecorder >= 0 && nRecorder < GameData.nGrid.Length && GameData.nGrid [nRecorder] != -9) {
                    nAdjacentGrid [14] = nRecorder;
                }
            }

            //lower right
            if ((nGridPosition + GameData.nDirectionalValue [2]) % GameData.nSize <= GameData.nSize - 3) {
                nAdjacentGrid [10] = nGridPosition + GameData.nDirectionalValue [1] + GameData.nDirectionalValue [2];
                nRecorder = nGridPosition + GameData.nDirectionalValue [1] + GameData.nDirectionalValue [2] / 2;
                if (nRecorder >= 0 && nRecorder < GameData.nGrid.Length && GameData.nGrid [nRecorder] != -9) {
                    nAdjacentGrid [15] = nRecorder;
                }
                nRecorder = nGridPosition + GameData.nDirectionalValue [2] + GameData.nDirectionalValue [1] / 2;
                if (nRecorder >= 0 && nRecorder < GameData.nGrid.Length && GameData.nGrid [nRecorder] != -9) {
                    nAdjacentGrid [16] = nRecorder;
                }
            }

            //lower left
            if ((nGridPosition + GameData.nDirectionalValue [2]) % GameData.nSize >= 2) {
                nAdjacentGrid [11] = nGridPosition + GameData.nDirectionalValue [2] + GameData.nDirectionalValue [3];
                nRecorder = nGridPosition + GameData.nDirectionalValue [2] + GameData.nDirectionalValue [3] / 2;
                if (nRecorder >= 0 && nRecorder < GameData.nGrid.Length && GameData.nGrid [nRecorder] != -9) {
                    nAdjacentGrid [17] = nRecorder;
                }
                nRecorder = nGridPosition + GameData.nDirectionalValue [3] + GameData.nDirectionalValue [2] / 2;
                if (nRecorder >= 0 && nRecorder < GameData.nGrid.Length && GameData.nGrid [nRecorder] != -9) {
                    nAdjacentGrid [18] = nRecorder;
                }
            }

            //flashlight
            if (GameData.bTorch) {
                //.e""/
                nRecorder = nGridPosition + GameData.nDirectionalValue [0]*2 + GameData.nDirectionalValue [3];
                // With the torch, slots 20-31 add cells two steps out in each direction and two
                // steps out plus one step sideways; only the array bounds are checked, so -9 cells
                // can be recorded.
                if (nRecorder >= 0 && nRecorder < GameData.nGrid.Length) {
                    nAdjacentGrid [0+20] = nRecorder;
                }
                //->e"
                nRecorder = nGridPosition + GameData.nDirectionalValue [0]*2;
                if (nRecorder >= 0 && nRecorder < GameData.nGrid.Length) {
                    nAdjacentGrid [1+20] = nRecorder;
                }
                //.e">
                nRecorder = nGridPosition + GameData.nDirectionalValue [0]*2 + GameData.nDirectionalValue [1];
                if (nRecorder >= 0 && nRecorder < GameData.nGrid.Length) {
                    nAdjacentGrid [2+20] = nRecorder;
                }
                //./
                nRecorder = nGridPosition + GameData.nDirectionalValue [1]*2 + GameData.nDirectionalValue [0];
                if (nRecorder >= 0 && nRecorder < GameData.nGrid.Length) {
                    nAdjacentGrid [3+20] = nRecorder;
                }
                //--!
                nRecorder = nGridPosition + GameData.nDirectionalValue [1]*2;
                if (nRecorder >= 0 && nRecorder < GameData.nGrid.Length) {
                    nAdjacentGrid [4+20] = nRecorder;
                }
                //\./
                nRecorder = nGridPosition + GameData.nDirectionalValue [1]*2 +  GameData.nDirectionalValue [2];
                if (nRecorder >= 0 && nRecorder < GameData.nGrid.Length) {
                    nAdjacentGrid [5+20] = nRecorder;
                }
                /////
                nRecorder = nGridPosition + GameData.nDirectionalValue [2]*2 + GameData.nDirectionalValue [1];
                if (nRecorder >= 0 && nRecorder < GameData.nGrid.Length) {
                    nAdjacentGrid [6+20] = nRecorder;
                }
                //|_
                nRecorder = nGridPosition + GameData.nDirectionalValue [2]*2;
                if (nRecorder >= 0 && nRecorder < GameData.nGrid.Length) {
                    nAdjacentGrid [7+20] = nRecorder;
                }
                //'\
                nRecorder = nGridPosition + GameData.nDirectionalValue [2]*2 + GameData.nDirectionalValue [3];
                if (nRecorder >= 0 && nRecorder < GameData.nGrid.Length) {
                    nAdjacentGrid [8+20] = nRecorder;
                }
                //\
                nRecorder = nGridPosition + GameData.nDirectionalValue [3]*2 + GameData.nDirectionalValue [2];
                if (nRecorder >= 0 && nRecorder < GameData.nGrid.Length) {
                    nAdjacentGrid [9+20] = nRecorder;
                }
                //--
                nRecorder = nGridPosition + GameData.nDirectionalValue [3]*2;
                if (nRecorder >= 0 && nRecorder < GameData.nGrid.Length) {
                    nAdjacentGrid [10+20] = nRecorder;
                }
                //./'
                nRecorder = nGridPosition + GameData.nDirectionalValue [3]*2 + GameData.nDirectionalValue [0];
                if (nRecorder >= 0 && nRecorder < GameData.nGrid.Length) {
                    nAdjacentGrid [11+20] = nRecorder;
                }
                //~
                //.e
                nRecorder = (int)(nGridPosition + GameData.nDirectionalValue [0]*1.5f + GameData.nDirectionalValue [3]);
                // Slots 32-43 repeat the pattern at one and a half steps; the int cast truncates
                // toward zero, so 20 + 1.5 × (-3) = 15.5 becomes 15.
                if (nRecorder >= 0 && nRecorder < GameData.nGrid.Length) {
                    nAdjacentGrid [12+20] = nRecorder;
                }
                //e"
                nRecorder = (int)(nGridPosition + GameData.nDirectionalValue [0]*1.5f);
                if (nRecorder >= 0 && nRecorder < GameData.nGrid.Length) {
                    nAdjacentGrid [13+20] = nRecorder;
                }
                //e>
                nRecorder = (int)(nGridPosition + GameData.nDirectionalValue [0]*1.5f + GameData.nDirectionalValue [1]);
                if (nRecorder >= 0 && nRecorder < GameData.nGrid.Length) {
                    nAdjacentGrid [14+20] = nRecorder;
                }
                //.
                nRecorder = (int)(nGridPosition + GameData.nDirectionalValue [1]*1.5f + GameData.nDirectionalValue [0]);
                if (nRecorder >= 0 && nRecorder < GameData.nGrid.Length) {
                    nAdjacentGrid [15+20] = nRecorder;
                }
                //!
                nRecorder = (int)(nGridPosition + GameData.nDirectionalValue [1]*1.5f);
                if (nRecorder >= 0 && nRecorder < GameData.nGrid.Length) {
                    nAdjacentGrid [16+20] = nRecorder;
                }
                //|
                nRecorder = (int)(nGridPosition + GameData.nDirectionalValue [1]*1.5f + GameData.nDirectionalValue [2]);
                if (nRecorder >= 0 && nRecorder < GameData.nGrid.Length) {
                    nAdjacentGrid [17+20] = nRecorder;
                }
                //"
                nRecorder = (int)(nGridPosition + GameData.nDirectionalValue [2]*1.5f + GameData.nDirectionalValue [1]);
                if (nRecorder >= 0 && nRecorder < GameData.nGrid.Length) {
                    nAdjacentGrid [18+20] = nRecorder;
                }
                //,
                nRecorder = (int)(nGridPosition + GameData.nDirectionalValue [2]*1.5f);
                if (nRecorder >= 0 && nRecorder < GameData.nGrid.Length) {
                    nAdjacentGrid [19+20] = nRecorder;
                }
                ///
                nRecorder = (int)(nGridPosition + GameData.nDirectionalValue [2]*1.5f + GameData.nDirectionalValue [3]);
                if (nRecorder >= 0 && nRecorder < GameData.nGrid.Length) {
                    nAdjacentGrid [20+20] = nRecorder;
                }
                //'
                nRecorder = (int)(nGridPosition + GameData.nDirectionalValue [3]*1.5f +GameData.nDirectionalValue [2]);
                if (nRecorder >= 0 && nRecorder < GameData.nGrid.Length) {
                    nAdjacentGrid [21+20] = nRecorder;
                }
                //_
                nRecorder = (int)(nGridPosition + GameData.nDirectionalValue [3]*1.5f);
                if (nRecorder >= 0 && nRecorder < GameData.nGrid.Length) {
                    nAdjacentGrid [22+20] = nRecorder;
                }
                //\.
                nRecorder = (int)(nGridPosition + GameData.nDirectionalValue [3]*1.5f + GameData.nDirectionalValue [0]);
                if (nRecorder >= 0 && nRecorder < GameData.nGrid.Length) {
                    nAdjacentGrid [23+20] = nRecorder;
                }
            }
        }

        // All 44 slots are copied, -1 placeholders included.
        for (int i = 0; i < nAdjacentGrid.Length; i++) {
            SpriteController.nColorCleanUp [i] = nAdjacentGrid [i];
        }

    }
      
}
