/*
 * Holds a message to post and a string callback, plus an optional image link or raw image bytes;
 * each constructor sets at most one of these, leaving the other null.
 */
using System;

public class PostData
{
    public string message;
    public string imgLink;
    public Byte[] image;
    public Action<string> postCallback;

    public PostData(string msg, Action<string> callback)
    {
        message = msg;
        postCallback = callback;
    }

    public PostData(string msg, string imageLink, Action<string> callback)
    {
        message = msg;
        imgLink = imageLink;
        postCallback = callback;
    }

    public PostData(string msg, Byte[] img, Action<string> callback)
    {
        message = msg;
        image = img;
        postCallback = callback;
    }

}
