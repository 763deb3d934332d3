using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Tracks the user's response to an add-on prompt; None is zero.
    /// </summary>
    public enum EActionTaken
    {        
        None, 
        Open, //AddOn Open is clicked
        RemindMeLater, //AddOn Remind me later is clicked
        NeverRemindMe, //AddOn NeverRemindMe is clicked
        DoAction, //AddOn Action click get enable action
        Completed,
        Expired
    }
    
}
