/*
 * Defines the exception thrown when a configured entry exists but holds no value for the running
 * platform.
 */
using System;

public class MissingValueInConfigurationException : Exception
{
    public MissingValueInConfigurationException() { }
    public MissingValueInConfigurationException(string message) : base(message) { }
    public MissingValueInConfigurationException(string message, Exception inner) : base(message, inner) { }
}
