/*
 * Declares a Firebase ID lookup and topic subscriptions for school, class, transport route, SMS
 * groups and staff, each reporting a bool.
 */
using System;

namespace DrateTec.Interface
{
    public interface IFirebase_Topic_Interface
    {
         String Get_Firebase_ID();
        bool Firebase_Topic_Subscription_School();
        bool Firebase_Topic_Subscription_Class(String Topic);
        bool Firebase_Topic_Subscription_Transport_Route(String Topic);
        bool Firebase_Topic_Subscription_SMS_Groups(String[] Topic, String SMS_Groups);
        bool Firebase_Topic_Subscription_Staff();    }
}
