/*
 * Callback passing UserMissionData and user data; Object means System.Object, as only System is
 * imported.
 */
using System;

public delegate void UserMissionDataEventHandler (UserMissionData pData, Object inUserData);
