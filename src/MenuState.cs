/*
 * The states of the main menu; Unmanaged activates nothing.
 */
public enum MenuState { Main, Paywall, Credits, Unmanaged }
