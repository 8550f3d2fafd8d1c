/*
 * Callback passing RideData and user data; Object means System.Object, as only System is imported.
 */
using System;

public delegate void RideDataEventHandler(RideData pData, Object inUserData);
