/*
 * Timer handler signature; Object here resolves to System.Object through the System import.
 */
using System;


public delegate void TimerElapsed( Object source, System.EventArgs e );
