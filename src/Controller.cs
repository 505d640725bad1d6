/*
 * Polls up to four joysticks through Unity's legacy Input API and stores each slot's buttons and
 * axes in a ControllerPacket, choosing a button and axis layout by matching the name Unity reports
 * for that slot against a list of pad names. Start allocates the current and previous packet
 * arrays and does a first read. Update must then be called once per frame: it copies the current
 * packets into the previous ones before reading again, so the edge queries compare the two latest
 * reads. Callers can query one slot by id or ask whether any active slot matches. Names of every
 * pad ever seen are kept in a history list, which changes how pads are counted.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Each value maps to one ControllerPacket bool in isDown, isPressed and isReleased; LAS_BUTTON and
/// RAS_BUTTON read leftAsDown and rightAsDown.
/// </summary>
public enum ControllerButtons{LAS_BUTTON, RAS_BUTTON, BUTX, BUTY, BUTA, BUTB, UP, DOWN, LEFT, RIGHT, LEFTTOP, RIGHTTOP, PAUSE}
/// <summary>
/// Each value maps to one ControllerPacket float in getAnalog; the triggers are never dead-zoned,
/// and the sticks are dead-zoned only for unlisted pad names.
/// </summary>
public enum ControllerAnalogs{LEFTX, LEFTY, RIGHTX, RIGHTY, LEFTTRIGGER, RIGHTTRIGGER}

/// <summary>
/// A plain class with no Unity base type, so Unity never calls Start or Update itself; the owner
/// must call Start once and then Update every frame, and any query before Start hits null arrays.
/// </summary>
public class PadController
{
	//used to remember how many controllers have been disconnected...
	List<string> mPadNameHistory = new List<string>();

	/// <summary>
	/// Number of slots read and searched by the aggregate queries: the reported name count capped
	/// at mMAXCONTROLLERS, so 6 names give 4 and 2 names give 2.
	/// </summary>
	int mActivePadCount;
	/// <summary>
	/// Latest reading per slot, indexed 0 to 3 where slot i is Unity joystick i + 1; slots past
	/// mActivePadCount keep whatever they last held.
	/// </summary>
	ControllerPacket[] mPadData;
	/// <summary>
	/// Reading from the previous Update, used only by isPressed and isReleased to find edges.
	/// </summary>
	ControllerPacket[] mPadDataOld;
	/// <summary>
	/// Raw names from Input.GetJoystickNames, which can hold more than four entries and can hold
	/// empty strings; an empty entry is dispatched to readRemote.
	/// </summary>
	string[] 	mPadNames;
	/// <summary>
	/// Sizes both packet arrays when Start runs; since it is a mutable static, changing it after
	/// Start leaves the arrays at their old length and the loops would run past them.
	/// </summary>
	static int	mMAXCONTROLLERS = 4;

	//Known controller names are listed here.
	string[] mPADS = {
		"NVIDIA Corporation NVIDIA Controller v01",			//0
		"Controller (Wireless Gamepad F710)",				//1
		"XBOX 360 For Windows",								//2
		"Afterglow Gamepad for Xbox 360",					//3
		"NYKO PLAYPAD PRO",									//4
		"NYKO PLAYPAD",										//5
		"Gamepad",											//6
		"Razer Serval",										//7
		"NYKO CYGNUS CONTROLLER",							//8
		"XBOX One",											//9
		"X-Box pad",										//10
		string.Empty
	};

	static string mVersion = "0.03";

	public int PadCount() {
		// With any name in history, only non-empty names count, so {"", "Gamepad"} gives 1; with
		// no name ever seen, the raw array length is returned, empty entries included.
		return mPadNameHistory.Count > 0 ? mPadNames.Count(x => !string.IsNullOrEmpty(x)) : mPadNames.Length; 
	}

	/// <summary>
	/// True if the name in slot id contains any listed name as a substring, not only an exact
	/// match; the empty last entry matches only an empty name, as in the dispatch. id must be a
	/// valid index into mPadNames.
	/// </summary>
	public bool KnownPad(int id){
		bool known = false;
		foreach (string pad in mPADS)
			if(pad.Length > 0 ? mPadNames[id].Contains( pad ) : mPadNames[id].Equals( pad ))
				{known = true;break;}
		return known;
	}

	//Remembers the names of all controllers that have been connected
	void GetNamesToHistory(){
		// History is never cleared and duplicates are skipped, so it holds each distinct non-empty
		// name seen since Start.
		for (int i = 0; i < mPadNames.Length; i++) {
			if(!string.IsNullOrEmpty(mPadNames[i])) {

				//add old name to history
				if(!mPadNameHistory.Contains(mPadNames[i]))
					mPadNameHistory.Add(mPadNames[i]);
			}
		}
	}

	public void Start()
	{
		// Every slot gets a packet up front so that queries on slots that are not yet active never
		// meet a null entry.
		mPadData = new ControllerPacket[mMAXCONTROLLERS];
		mPadDataOld = new ControllerPacket[mMAXCONTROLLERS];
		for (int i = 0; i < mMAXCONTROLLERS; i++) {
			mPadData[i] = new ControllerPacket ();
			mPadDataOld[i] = new ControllerPacket ();
		}
		
		// Names are read after the arrays exist because the dispatch below writes into mPadData at
		// once.
		mPadNames = Input.GetJoystickNames();
		GetNamesToHistory ();
		
		mActivePadCount = Mathf.Min(mPadNames.Length, mMAXCONTROLLERS);

		// Matching uses Contains and the first hit wins, so order matters. "NYKO PLAYPAD PRO" must
		// come before "NYKO PLAYPAD". Names containing "Gamepad", such as entries 1 and 3, must
		// come before entry 6 or they would get the SHIELD mapping. The empty last entry matches
		// only an empty name; an unlisted name is read as generic, with its analogs filtered.
		for (int i = 0; i < mActivePadCount; i++) {
			if(mPadNames[i].Contains( mPADS[0] )) readSHIELDPAD( i );
			else if(mPadNames[i].Contains( mPADS[1] )) readXBOX360( i );
			else if(mPadNames[i].Contains( mPADS[2] )) readXBOX360( i );
			else if(mPadNames[i].Contains( mPADS[3] )) readXBOX360( i );
			else if(mPadNames[i].Contains( mPADS[4] )) readSHIELDPAD( i );
			else if(mPadNames[i].Contains( mPADS[5] )) readSHIELDPAD( i );
			else if(mPadNames[i].Contains( mPADS[6] )) readSHIELDPAD( i );
			else if(mPadNames[i].Contains( mPADS[7] )) readSHIELDPAD( i );
			else if(mPadNames[i].Contains( mPADS[8] )) readSHIELDPAD( i );
			else if(mPadNames[i].Contains( mPADS[9] )) readXBOX360( i );
			else if(mPadNames[i].Contains( mPADS[10] )) readGENERIC( i );
			else if(mPadNames[i].Equals( mPADS[11] )) readRemote( i );
			else {readGENERIC( i ); filterAnalogs( i );}
		}

		// Sets the previous packets to the Start reading, so queries made before the first Update
		// report no presses or releases.
		for (int i = 0; i < mMAXCONTROLLERS; i++) {
			mPadDataOld[i] = mPadData[i].Copy();
		}
	}

	public void Update(){

		// The snapshot must come before the reads below; done after them, old and new would be
		// equal and isPressed and isReleased would never be true.
		for (int i = 0; i < mMAXCONTROLLERS; i++) {
			mPadDataOld[i] = mPadData[i].Copy();
		}

		// Names are re-read every call, so a pad plugged into a slot gets its own layout on the
		// next frame. If the count drops, the slots past the new count keep their last values.
		mPadNames = Input.GetJoystickNames();
		GetNamesToHistory ();

		mActivePadCount = Mathf.Min(mPadNames.Length, mMAXCONTROLLERS);
		
		// Same dispatch as in Start, entry for entry; a new layout or pad name has to be added to
		// both chains and to mPADS at the same index.
		for (int i = 0; i < mActivePadCount; i++) {
			if(mPadNames[i].Contains( mPADS[0] )) readSHIELDPAD( i );
			else if(mPadNames[i].Contains( mPADS[1] )) readXBOX360( i );
			else if(mPadNames[i].Contains( mPADS[2] )) readXBOX360( i );
			else if(mPadNames[i].Contains( mPADS[3] )) readXBOX360( i );
			else if(mPadNames[i].Contains( mPADS[4] )) readSHIELDPAD( i );
			else if(mPadNames[i].Contains( mPADS[5] )) readSHIELDPAD( i );
			else if(mPadNames[i].Contains( mPADS[6] )) readSHIELDPAD( i );
			else if(mPadNames[i].Contains( mPADS[7] )) readSHIELDPAD( i );
			else if(mPadNames[i].Contains( mPADS[8] )) readSHIELDPAD( i );
			else if(mPadNames[i].Contains( mPADS[9] )) readXBOX360( i );
			else if(mPadNames[i].Contains( mPADS[10] )) readGENERIC( i );
			else if(mPadNames[i].Equals( mPADS[11] )) readRemote( i );
			else {readGENERIC( i ); filterAnalogs( i );}
		}
	}
	
	//cut off sticky analogs a little...
	void filterAnalogs(int id){
		// Dead zone for the four stick axes: 0.15 or -0.19 becomes 0, while -0.25 stays as it is.
		float filter = 0.2f;
		if(Mathf.Abs(mPadData[id].leftStickX)<filter) mPadData[id].leftStickX = 0;
		if(Mathf.Abs(mPadData[id].leftStickY)<filter) mPadData[id].leftStickY = 0;
		if(Mathf.Abs(mPadData[id].rightStickX)<filter) mPadData[id].rightStickX = 0;
		if(Mathf.Abs(mPadData[id].rightStickY)<filter) mPadData[id].rightStickY = 0;
	}
	
	void readXBOX360(int id){	//nothing tested!!!
		// Unity numbers joysticks from 1, so slot 0 reads "joystick 1 button 2" and the axis "1_X
		// axis". Each axis name must be defined in the project's input settings, or GetAxis
		// throws.
		string joystickNumber = (id + 1).ToString();
		mPadData[id].butX = Input.GetButton("joystick "+joystickNumber+" button 2") ? true : false;
		mPadData[id].butY = Input.GetButton("joystick "+joystickNumber+" button 3") ? true : false;
		mPadData[id].butA = Input.GetButton("joystick "+joystickNumber+" button 0") ? true : false;
		mPadData[id].butB = Input.GetButton("joystick "+joystickNumber+" button 1") ? true : false;
		
		mPadData[id].leftTop = Input.GetButton("joystick "+joystickNumber+" button 4") ? true : false;
		mPadData[id].rightTop = Input.GetButton("joystick "+joystickNumber+" button 5") ? true : false;
		
		mPadData[id].leftAsDown = Input.GetButton("joystick "+joystickNumber+" button 8") ? true : false;
		mPadData[id].rightAsDown = Input.GetButton("joystick "+joystickNumber+" button 9") ? true : false;
		
		mPadData[id].leftStickX = Input.GetAxis(joystickNumber+"_X axis");
		mPadData[id].leftStickY = Input.GetAxis(joystickNumber+"_Y axis");
		mPadData[id].rightStickX = Input.GetAxis(joystickNumber+"_4th axis");
		mPadData[id].rightStickY = Input.GetAxis(joystickNumber+"_5th axis");
		
		// Any non-zero reading counts, with no threshold: -0.1 gives left and 0.1 gives right.
		// Positive vertical is up here, unlike in readSHIELDPAD.
		float dx = Input.GetAxis(joystickNumber+"_6th axis");
		mPadData[id].left = dx<0 ? true:false;
		mPadData[id].right = dx>0 ? true:false;
		float dy = Input.GetAxis(joystickNumber+"_7th axis");
		mPadData[id].up = dy>0 ? true:false;
		mPadData[id].down = dy<0 ? true:false;
		
		mPadData[id].leftTrigger = Input.GetAxis(joystickNumber+"_9th axis");
		mPadData[id].rightTrigger = Input.GetAxis(joystickNumber+"_10th axis");

		mPadData[id].pause = Input.GetButton("joystick "+joystickNumber+" button 7") ? true : false;
	}
	
	void readSHIELDPAD(int id){
		// Same buttons as readXBOX360 except pause, which is button 10. The right stick, d-pad and
		// triggers use other axes.
		string joystickNumber = (id + 1).ToString();
		mPadData[id].butX = Input.GetButton("joystick "+joystickNumber+" button 2") ? true : false;
		mPadData[id].butY = Input.GetButton("joystick "+joystickNumber+" button 3") ? true : false;
		mPadData[id].butA = Input.GetButton("joystick "+joystickNumber+" button 0") ? true : false;
		mPadData[id].butB = Input.GetButton("joystick "+joystickNumber+" button 1") ? true : false;

		mPadData[id].leftTop = Input.GetButton("joystick "+joystickNumber+" button 4") ? true : false;
		mPadData[id].rightTop = Input.GetButton("joystick "+joystickNumber+" button 5") ? true : false;

		mPadData[id].leftAsDown = Input.GetButton("joystick "+joystickNumber+" button 8") ? true : false;
		mPadData[id].rightAsDown = Input.GetButton("joystick "+joystickNumber+" button 9") ? true : false;

		mPadData[id].leftStickX = Input.GetAxis(joystickNumber+"_X axis");
		mPadData[id].leftStickY = Input.GetAxis(joystickNumber+"_Y axis");
		mPadData[id].rightStickX = Input.GetAxis(joystickNumber+"_3rd axis");	//not 5th
		mPadData[id].rightStickY = Input.GetAxis(joystickNumber+"_4th axis");	//not 6th
		
		float dx = Input.GetAxis(joystickNumber+"_5th axis");
		mPadData[id].left = dx<0 ? true:false;
		mPadData[id].right = dx>0 ? true:false;
		// Vertical sign is inverted compared with readXBOX360: a negative reading sets up and a
		// positive one sets down, again with no threshold.
		float dy = Input.GetAxis(joystickNumber+"_6th axis");
		mPadData[id].up = dy<0 ? true:false;
		mPadData[id].down = dy>0 ? true:false;

		// Left trigger comes from the 13th axis and right trigger from the 12th, in that crossed
		// order.
		mPadData[id].leftTrigger = Input.GetAxis(joystickNumber+"_13th axis");
		mPadData[id].rightTrigger = Input.GetAxis(joystickNumber+"_12th axis");

		mPadData[id].pause = Input.GetButton("joystick "+joystickNumber+" button 10") ? true : false;
	}

	void readGENERIC(int id){
		string joystickNumber = (id + 1).ToString();
		mPadData[id].butX = Input.GetButton("joystick "+joystickNumber+" button 2") ? true : false;
		mPadData[id].butY = Input.GetButton("joystick "+joystickNumber+" button 3") ? true : false;
		mPadData[id].butA = Input.GetButton("joystick "+joystickNumber+" button 0") ? true : false;
		mPadData[id].butB = Input.GetButton("joystick "+joystickNumber+" button 1") ? true : false;
		
		mPadData[id].leftTop = Input.GetButton("joystick "+joystickNumber+" button 4") ? true : false;
		mPadData[id].rightTop = Input.GetButton("joystick "+joystickNumber+" button 5") ? true : false;
		
		mPadData[id].leftAsDown = Input.GetButton("joystick "+joystickNumber+" button 8") ? true : false;
		mPadData[id].rightAsDown = Input.GetButton("joystick "+joystickNumber+" button 9") ? true : false;
		
		// The left stick uses axes 5 and 6, while the d-pad below is taken from the X and Y axes.
		mPadData[id].leftStickX = Input.GetAxis(joystickNumber+"_5th axis");
		mPadData[id].leftStickY = Input.GetAxis(joystickNumber+"_6th axis");
		mPadData[id].rightStickX = Input.GetAxis(joystickNumber+"_3rd axis");
		mPadData[id].rightStickY = Input.GetAxis(joystickNumber+"_4th axis");
		
		float dx = Input.GetAxis(joystickNumber+"_X axis");
		// Only readings past ±0.8 count, so -0.9 sets left and -0.5 sets neither left nor right;
		// negative vertical is up.
		mPadData[id].left = dx<-0.8f ? true:false;
		mPadData[id].right = dx>0.8f ? true:false;
		float dy = Input.GetAxis(joystickNumber+"_Y axis");
		mPadData[id].up = dy<-0.8f ? true:false;
		mPadData[id].down = dy>0.8f ? true:false;

		mPadData[id].leftTrigger = Input.GetAxis(joystickNumber+"_7th axis");
		mPadData[id].rightTrigger = Input.GetAxis(joystickNumber+"_8th axis");

		mPadData[id].pause = Input.GetButton("joystick "+joystickNumber+" button 10") ? true : false;
	}

	void readRemote(int id){
		// Writes only butA, butB, butX, butY, leftTop, rightTop, the left stick and the d-pad. The
		// stick buttons, pause, the right stick and the triggers keep whatever that slot last
		// held.
		string joystickNumber = (id + 1).ToString();
		mPadData[id].butA = Input.GetButton("joystick "+joystickNumber+" button 0") ? true : false;
		
		// These buttons come from the keyboard number row, not from the joystick, so any keyboard
		// pressing 1, 2, 3, 7 or 9 drives this slot.
		mPadData[id].butB = Input.GetKey (KeyCode.Alpha3) ? true : false;
		mPadData[id].butX = Input.GetKey (KeyCode.Alpha1) ? true : false;
		mPadData[id].butY = Input.GetKey (KeyCode.Alpha2) ? true : false;
		mPadData[id].leftTop = Input.GetKey (KeyCode.Alpha7) ? true : false;
		mPadData[id].rightTop = Input.GetKey (KeyCode.Alpha9) ? true : false;
		
		mPadData[id].leftStickX = Input.GetAxis(joystickNumber+"_5th axis");	//barely used
		mPadData[id].leftStickY = Input.GetAxis(joystickNumber+"_6th axis");	//barely used
		
		// The d-pad reads the same axes as the left stick above, so a 5th-axis reading of 0.9 sets
		// leftStickX to 0.9 and also sets right.
		float dx = Input.GetAxis(joystickNumber+"_5th axis");
		mPadData[id].left = dx<-0.8f ? true:false;
		mPadData[id].right = dx>0.8f ? true:false;
		
		float dy = Input.GetAxis(joystickNumber+"_6th axis");
		mPadData[id].up = dy<-0.8f ? true:false;		//Does not works with left and right
		mPadData[id].down = dy>0.8f ? true:false;
	}

	string DebugPadData(int id){
		// Shows the mapped state from the last read through the public queries, so it reflects the
		// layout chosen for the slot, not the raw device.
		string text = " ";
		text += "X:" + (isDown(id, ControllerButtons.BUTX) ? "1":"0");
		text += " Y:" + (isDown(id, ControllerButtons.BUTY) ? "1":"0");
		text += " A:" + (isDown(id, ControllerButtons.BUTA) ? "1":"0");
		text += " B:" + (isDown(id, ControllerButtons.BUTB) ? "1":"0");
		text += " L: " + (isDown(id, ControllerButtons.LEFT) ? "1":"0");
		text += " R:" + (isDown(id, ControllerButtons.RIGHT) ? "1":"0");
		text += " U:" + (isDown(id, ControllerButtons.UP) ? "1":"0");
		text += " D:" + (isDown(id, ControllerButtons.DOWN) ? "1":"0");
		text += " LT:" + (isDown(id, ControllerButtons.LEFTTOP) ? "1":"0");
		text += " RT:" + (isDown(id, ControllerButtons.RIGHTTOP) ? "1":"0");
		text += " LAS:" + (isDown(id, ControllerButtons.LAS_BUTTON) ? "1":"0");
		text += " RAS:" + (isDown(id, ControllerButtons.RAS_BUTTON) ? "1":"0");
		text += " Pause:" + (isDown(id, ControllerButtons.PAUSE) ? "1":"0");
		text += "\n";
		text += "LX:" + getAnalog(id, ControllerAnalogs.LEFTX).ToString();
		text += " LY:" + getAnalog(id, ControllerAnalogs.LEFTY).ToString();
		text += " RX:" + getAnalog(id, ControllerAnalogs.RIGHTX).ToString();
		text += " RY:" + getAnalog(id, ControllerAnalogs.RIGHTY).ToString();
		text += " LTRIG:" + getAnalog(id, ControllerAnalogs.LEFTTRIGGER).ToString();
		text += " RTRIG:" + getAnalog(id, ControllerAnalogs.RIGHTTRIGGER).ToString();
		text += "\n\n";

		return text;
	}

	string DebugPadUnknown(int id){
		// Bypasses the layout and prints raw buttons 0 to 19 and axes X to 13th, which helps work
		// out a layout for a pad missing from mPADS. Every one of these axis names must be defined
		// in the input settings.
		string joystickNumber = (id + 1).ToString();
		string text = " ";
		text += " but0:" + (Input.GetButton("joystick "+joystickNumber+" button 0") ? "1":"0");
		text += " but1:" + (Input.GetButton("joystick "+joystickNumber+" button 1") ? "1":"0");
		text += " but2:" + (Input.GetButton ("joystick " + joystickNumber + " button 2") ? "1" : "0");
		text += " but3:" + (Input.GetButton ("joystick " + joystickNumber + " button 3") ? "1" : "0");
		text += " but4:" + (Input.GetButton ("joystick " + joystickNumber + " button 4") ? "1" : "0");
		text += " but5:" + (Input.GetButton ("joystick " + joystickNumber + " button 5") ? "1" : "0");
		text += " but6:" + (Input.GetButton ("joystick " + joystickNumber + " button 6") ? "1" : "0");
		text += " but7:" + (Input.GetButton ("joystick " + joystickNumber + " button 7") ? "1" : "0");
		text += " but8:" + (Input.GetButton ("joystick " + joystickNumber + " button 8") ? "1" : "0");
		text += " but9:" + (Input.GetButton ("joystick " + joystickNumber + " button 9") ? "1" : "0");
		text += " but10:" + (Input.GetButton ("joystick " + joystickNumber + " button 10") ? "1" : "0");
		text += " but11:" + (Input.GetButton ("joystick " + joystickNumber + " button 11") ? "1" : "0");
		text += " but12:" + (Input.GetButton ("joystick " + joystickNumber + " button 12") ? "1" : "0");
		text += " but13:" + (Input.GetButton ("joystick " + joystickNumber + " button 13") ? "1" : "0");
		text += " but14:" + (Input.GetButton ("joystick " + joystickNumber + " button 14") ? "1" : "0");
		text += " but15:" + (Input.GetButton ("joystick " + joystickNumber + " button 15") ? "1" : "0");
		text += " but16:" + (Input.GetButton ("joystick " + joystickNumber + " button 16") ? "1" : "0");
		text += " but17:" + (Input.GetButton ("joystick " + joystickNumber + " button 17") ? "1" : "0");
		text += " but18:" + (Input.GetButton ("joystick " + joystickNumber + " button 18") ? "1" : "0");
		text += " but19:" + (Input.GetButton ("joystick " + joystickNumber + " button 19") ? "1" : "0");
		text += "\n";
		text += " X axis:" + Input.GetAxis(joystickNumber+"_X axis");
		text += " Y axis:" + Input.GetAxis(joystickNumber+"_Y axis");
		text += " 3rd axis:" + Input.GetAxis(joystickNumber+"_3rd axis");
		text += " 4th axis:" + Input.GetAxis(joystickNumber+"_4th axis");
		text += " 5th axis:" + Input.GetAxis(joystickNumber+"_5th axis");
		text += " 6th axis:" + Input.GetAxis(joystickNumber+"_6th axis");
		text += " 7th axis:" + Input.GetAxis(joystickNumber+"_7th axis");
		text += " 8th axis:" + Input.GetAxis(joystickNumber+"_8th axis");
		text += " 9th axis:" + Input.GetAxis(joystickNumber+"_9th axis");
		text += "10th axis:" + Input.GetAxis(joystickNumber+"_10th axis");
		text += "11th axis:" + Input.GetAxis(joystickNumber+"_11th axis");
		text += "12th axis:" + Input.GetAxis(joystickNumber+"_12th axis");
		text += "13th axis:" + Input.GetAxis(joystickNumber+"_13th axis");
		text += "\n\n";

		return text;
	}

	public bool isNameConnected(string name){
		bool connected = false;
		// Only active slots are searched, by substring. An empty name returns true whenever any
		// slot is active, since every string contains the empty string.
		for (int i = 0; i < mActivePadCount; i++) {
			if(mPadNames[i].Contains( name )) {
				connected = true;
			}
		}
		return connected;
	}
	
	public bool isDown(int id, ControllerButtons b){
		// id must lie in 0 to mMAXCONTROLLERS - 1 and is not checked against mActivePadCount, so
		// an inactive slot returns its last stored value.
		switch (b) {
		case ControllerButtons.LAS_BUTTON:
			return mPadData[id].leftAsDown;
		case ControllerButtons.RAS_BUTTON:
			return mPadData[id].rightAsDown;
		case ControllerButtons.BUTX:
			return mPadData[id].butX;
		case ControllerButtons.BUTY:
			return mPadData[id].butY;
		case ControllerButtons.BUTA:
			return mPadData[id].butA;
		case ControllerButtons.BUTB:
			return mPadData[id].butB;
		case ControllerButtons.UP:
			return mPadData[id].up;
		case ControllerButtons.DOWN:
			return mPadData[id].down;
		case ControllerButtons.LEFT:
			return mPadData[id].left;
		case ControllerButtons.RIGHT:
			return mPadData[id].right;
		case ControllerButtons.LEFTTOP:
			return mPadData[id].leftTop;
		case ControllerButtons.RIGHTTOP:
			return mPadData[id].rightTop;
		case ControllerButtons.PAUSE:
			return mPadData[id].pause;
		default:
			break;
		}
		
		// Reached only for a value outside the enum, such as a cast integer.
		return false;
	}
	
	public bool isPressed(int id, ControllerButtons b){
		// True on the one Update where the button goes from up to down. If old is false and new is
		// true, it returns true; on the next Update both are true and it returns false.
		switch (b) {
		case ControllerButtons.LAS_BUTTON:
			return mPadData[id].leftAsDown && !mPadDataOld[id].leftAsDown;
		case ControllerButtons.RAS_BUTTON:
			return mPadData[id].rightAsDown && !mPadDataOld[id].rightAsDown;
		case ControllerButtons.BUTX:
			return mPadData[id].butX && !mPadDataOld[id].butX;
		case ControllerButtons.BUTY:
			return mPadData[id].butY && !mPadDataOld[id].butY;
		case ControllerButtons.BUTA:
			return mPadData[id].butA && !mPadDataOld[id].butA;
		case ControllerButtons.BUTB:
			return mPadData[id].butB && !mPadDataOld[id].butB;
		case ControllerButtons.UP:
			return mPadData[id].up && !mPadDataOld[id].up ? true : false;
		case ControllerButtons.DOWN:
			return mPadData[id].down && !mPadDataOld[id].down;
		case ControllerButtons.LEFT:
			return mPadData[id].left && !mPadDataOld[id].left ? true : false;
		case ControllerButtons.RIGHT:
			return mPadData[id].right && !mPadDataOld[id].right;
		case ControllerButtons.LEFTTOP:
			return mPadData[id].leftTop && !mPadDataOld[id].leftTop;
		case ControllerButtons.RIGHTTOP:
			return mPadData[id].rightTop && !mPadDataOld[id].rightTop;
		case ControllerButtons.PAUSE:
			return mPadData[id].pause && !mPadDataOld[id].pause;
		default:
			break;
		}
		
		return false;
	}
	
	public bool isReleased(int id, ControllerButtons b){
		// True on the one Update where the button goes from down to up, the mirror of isPressed.
		switch (b) {
		case ControllerButtons.LAS_BUTTON:
			return !mPadData[id].leftAsDown && mPadDataOld[id].leftAsDown;
		case ControllerButtons.RAS_BUTTON:
			return !mPadData[id].rightAsDown && mPadDataOld[id].rightAsDown;
		case ControllerButtons.BUTX:
			return !mPadData[id].butX && mPadDataOld[id].butX;
		case ControllerButtons.BUTY:
			return !mPadData[id].butY && mPadDataOld[id].butY;
		case ControllerButtons.BUTA:
			return !mPadData[id].butA && mPadDataOld[id].butA;
		case ControllerButtons.BUTB:
			return !mPadData[id].butB && mPadDataOld[id].butB;
		case ControllerButtons.UP:
			return !mPadData[id].up && mPadDataOld[id].up ? true : false;
		case ControllerButtons.DOWN:
			return !mPadData[id].down && mPadDataOld[id].down;
		case ControllerButtons.LEFT:
			return !mPadData[id].left && mPadDataOld[id].left ? true : false;
		case ControllerButtons.RIGHT:
			return !mPadData[id].right && mPadDataOld[id].right;
		case ControllerButtons.LEFTTOP:
			return !mPadData[id].leftTop && mPadDataOld[id].leftTop;
		case ControllerButtons.RIGHTTOP:
			return !mPadData[id].rightTop && mPadDataOld[id].rightTop;
		case ControllerButtons.PAUSE:
			return !mPadData[id].pause && mPadDataOld[id].pause;
		default:
			break;
		}
		
		return false;
	}
            
	public float getAnalog(int id, ControllerAnalogs c){
		// Returns the stored value unchanged. Each read method passes through GetAxis, and only
		// unlisted names get the dead zone.
		switch (c) {
		case ControllerAnalogs.LEFTX:
			return mPadData[id].leftStickX;
		case ControllerAnalogs.LEFTY:
			return mPadData[id].leftStickY;
		case ControllerAnalogs.RIGHTX:
			return mPadData[id].rightStickX;
		case ControllerAnalogs.RIGHTY:
			return mPadData[id].rightStickY;
		case ControllerAnalogs.LEFTTRIGGER:
			return mPadData[id].leftTrigger;
		case ControllerAnalogs.RIGHTTRIGGER:
			return mPadData[id].rightTrigger;
		default:
			break;
		}
		
		return 0;
	}

	public bool isDown(ControllerButtons b){
		// True if any active slot holds the button down; with no active slots, the loop is skipped
		// and false is returned.
		for (int j=0 ; j < mActivePadCount ; j++) 
			if(isDown(j, b))
				return true;
		return false;
	}
	public bool isPressed(ControllerButtons b){
		for (int j=0 ; j < mActivePadCount ; j++) 
			if(isPressed(j, b))
				return true;
		return false;
	}
	public bool isReleased(ControllerButtons b){
		for (int j=0 ; j < mActivePadCount ; j++) 
			if(isReleased(j, b))
				return true;
		return false;
	}
	public float getAnalog(ControllerAnalogs c){
		// Sums the axis over all active slots and clamps the sum to [-1, 1]. Readings of 0.7 and
		// 0.6 give 1, while 0.7 and -0.6 cancel to about 0.1. With no active slots, it returns 0.
		float sum = 0, clamped;
		for (int j=0 ; j < mActivePadCount ; j++) 
			sum += getAnalog(j, c);
		clamped = sum;
		if(sum < -1)
			clamped = -1;
		if(sum > 1)
			clamped = 1;
		return clamped;
	}
}
