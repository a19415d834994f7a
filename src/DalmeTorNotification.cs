/*
 * Holds the title, body, fire time, callback action name and ID as plain public data.
 */
using System;
using UnityEngine;

public class DalmeTorNotification
{
    public string m_title;
    public string m_body;
    public DateTime m_fireDateTime;
    public string m_callbackAction;
    public int m_notificationID;
}
