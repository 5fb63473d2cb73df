/*
 * One server row that shows a name and at most one badge, and passes its stored data to
 * onItemClickCallback when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ServerItemScript : MonoBehaviour {

	[SerializeField]
	private Text m_TxtServer;
	[SerializeField]
	GameObject m_GoNew;
	[SerializeField]
	GameObject m_GoPlaying;

	private object data;
	public OnPublicDataCallback onItemClickCallback;

	public void onClick()
	{
		if(onItemClickCallback != null)
		{
			onItemClickCallback(data);
		}
	}

    public void fillData(ServerStruct data)
    {
        // Here data holds the whole ServerStruct, but the other overload stores only the id
        // string, so the callback may receive either type.
        this.data = data;
        m_TxtServer.text = data.name;
        Util.hideGo(m_GoNew);
        Util.hideGo(m_GoPlaying);
        // New takes priority: a server that is both new and playing shows only the new badge.
        if (data.isNew) {
            Util.showGo(m_GoNew);
        } else if (data.isPlaying) {
			Util.showGo(m_GoPlaying);
		}
    }
	
	public void fillData(string[] data)
    {
		// data[0] is the server id and data[1] its display name; both badges stay hidden.
		string sid = data[0];
		string sname = data[1];
		this.data = sid;
		m_TxtServer.text = sname;
        Util.hideGo(m_GoNew);
        Util.hideGo(m_GoPlaying);
    }
		
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}



}
