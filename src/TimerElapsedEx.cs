/*
 * Like TimerElapsed, but it passes an int argument in place of EventArgs.
 */
using System;


public delegate void TimerElapsedEx( Object source, int param1 );
