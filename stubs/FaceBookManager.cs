// Stand-in for FaceBookManager, the Facebook SDK: it keeps and prints the login and the logs sent.
using System.Collections.Generic;
using UnityEngine;

public class FaceBookManager : MonoSingleton<FaceBookManager>
{
    public bool isLoggedIn;
    public List<string> logs = new List<string>();

    public void facebookLogin()
    {
        isLoggedIn = true;
        Debug.Log("facebook: login");
    }

    public void Send_FaceBookLog(string log)
    {
        logs.Add(log);
        Debug.Log("facebook log: " + log);
    }
}
