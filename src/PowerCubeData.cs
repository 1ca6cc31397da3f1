/*
 * Keeps the player's tickets and a daily winning ticket, saved in PlayerPrefs as text. A lazily
 * created singleton loads the saved tickets, the last ticket uid and today's winning ticket once.
 * Buying charges diamonds, appends the ticket and rewrites the whole saved list. Each ticket is
 * stored as eight comma-separated numbers (six balls, uid, day key), and tickets are joined with
 * '|'. Days are keyed by GetCurTime, and the winning ticket is redrawn when its stored day key
 * differs from the current one.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

public class PowerCubeData
{
    private static PowerCubeData _instance;

    private List<APowerCubeTicket> playerTickets = new List<APowerCubeTicket>();
    private APowerCubeTicket todayWinTicket;
    /// <summary>
    /// Default when nothing is stored; GetATicket increments before assigning, so the first ticket
    /// gets 100001.
    /// </summary>
    private int curTicketUid = 100000;

    public PowerCubeData()
    { }

    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <value>The instance.</value>
    public static PowerCubeData Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PowerCubeData();
                _instance.Init();
            }
            return _instance;
        }
    }

    public int CurTicketUid
    {
        get
        {
            return curTicketUid;
        }
        set
        {
            curTicketUid = value;
            // Saved on every set, so uids keep growing across sessions.
            PlayerPrefs.SetInt("PowerCubeData_CurTicketUid", curTicketUid);
        }
    }

    /// <summary>
    /// current ticket
    /// </summary>
    private string TicketNumberString
    {
        get
        {
            Debug.Log(PlayerPrefs.GetString("PowerCubeData_TicketNumberString"));
            return PlayerPrefs.GetString("PowerCubeData_TicketNumberString");
        }
        set
        {
            PlayerPrefs.SetString("PowerCubeData_TicketNumberString", value);
        }
    }

    /// <summary>
    /// today win ticket
    /// </summary>
    private string todayWinTicketNumberString
    {
        get
        {
            Debug.Log(PlayerPrefs.GetString("PowerCubeData_todayWinTicketNumberString"));
            return PlayerPrefs.GetString("PowerCubeData_todayWinTicketNumberString");
        }
        set
        {
            PlayerPrefs.SetString("PowerCubeData_todayWinTicketNumberString", value);
        }
    }

    public List<APowerCubeTicket> PlayerTickets
    {
        get
        {
            return playerTickets;
        }
    }

    /// <summary>
    /// Gets maximum tickets num.
    /// </summary>
    /// <value>The maximum tickets num.</value>
    public int MaxTicketNum
    {
        // Integer division: level 12 gives 12/5 + 5 = 7, and levels 0 to 4 give 5.
        get { return GameData.Instance.curLevel.data / 5 + 5; }
    }

    private void Init()
    {
        playerTickets = GetPlayerTickets();
        curTicketUid = PlayerPrefs.GetInt("PowerCubeData_CurTicketUid", 100000);
        SetTodayWinningTicket();
    }

    public static int GetCurTime()
    {
        // Reads NTPTime's lastGetTime rather than the device clock; for day 45 of year Y the key
        // is Y*1000 + 45, so keys differ per day and grow across years.
        DateTime time = NTPTime.Instance.lastGetTime;
        //add year
        return time.Year * 1000 + time.DayOfYear;
    }

    public void BuyATicket(APowerCubeTicket ticket)
    {
        // Each ticket costs 100 diamonds; with fewer, nothing is charged, added or saved, and the
        // caller can only tell by checking PlayerTickets.
        int ticketPrice = 100;
        if (GameData.Instance.totalDiamonds.data >= ticketPrice)
        {
            GameData.Instance.CostDiamonds(ticketPrice);
            playerTickets.Add(ticket);
            SaveTickets();
        }
    }

    public APowerCubeTicket GetATicket()
    {
        int time = GetCurTime();
        // Incremented through the property so the new uid is saved at once; the uid is used up
        // even if the ticket is never bought.
        CurTicketUid++;
        APowerCubeTicket ticket = SetATicket(GetCurTime());
        ticket.ticketUid = CurTicketUid;
        ticket.ticketBuyTime = time;
        return ticket;
    }

    public List<APowerCubeTicket> BuyTickets(int num)
    {
        var tickets = new List<APowerCubeTicket>();
        for (int i = 0; i < num; i++)
        {
            APowerCubeTicket ticket = GetATicket();
            BuyATicket(ticket);
            // A ticket the player could not afford is not in playerTickets, so the result can be
            // shorter than num, e.g. 3 requested with 250 diamonds returns 2.
            if (playerTickets.Contains(ticket))
            {
                tickets.Add(ticket);
            }
        }
        return tickets;
    }

    /// <summary>
    /// Gets the player tickets.
    /// </summary>
    /// <returns>The player tickets.</returns>
    private List<APowerCubeTicket> GetPlayerTickets()
    {
        return CoverStringToTickets(TicketNumberString);
    }

    public void CheckWin(APowerCubeTicket ticket)
    {
    }

    public APowerCubeTicket GetTodayWinningTicket()
    {
        if (todayWinTicket == null)
        {
            SetTodayWinningTicket();
        }

        return todayWinTicket;
    }

    public void SetTodayWinningTicket()
    {
        // An empty stored string means no draw was saved yet, so one is drawn for today's key and
        // stored.
        if (todayWinTicketNumberString == string.Empty)
        {
            todayWinTicket = SetATicket(GetCurTime());
            todayWinTicketNumberString = CoverString(todayWinTicket);
        }
        else
        {
            todayWinTicket = CoverTicket(todayWinTicketNumberString);
            // A stored draw from another day key is replaced, so the winning ticket changes once
            // per day key.
            if (GetCurTime() != todayWinTicket.ticketBuyTime)
            {
                todayWinTicket = SetATicket(GetCurTime());
                todayWinTicketNumberString = CoverString(todayWinTicket);
            }
        }
    }

    /// <summary>
    /// Removes a player ticket.
    /// </summary>
    /// <param name="ticket">Ticket.</param>
    public void RemoveAPlayerTicket(APowerCubeTicket ticket)
    {
        // Saves only when the ticket was actually found and removed.
        if (PlayerTickets.Contains(ticket))
        {
            PlayerTickets.Remove(ticket);
            SaveTickets();
        }
    }

    public void ReMoveAllTicket()
    {
        playerTickets.Clear();
        SaveTickets();
    }

    /// <summary>
    /// Sets a ticket.
    /// </summary>
    /// <returns>The ticket.</returns>
    private APowerCubeTicket SetATicket(int setTime)
    {
        APowerCubeTicket ticket = new APowerCubeTicket();
        List<int> numList = new List<int>();
        for (int i = 1; i <= 69; i++)
        {
            numList.Add(i);
        }

        // Random.Range with ints excludes the upper bound, so ball 0 is 1 to 26; it is drawn on
        // its own and may equal any other ball.
        ticket.balls[0] = UnityEngine.Random.Range(1, 27);
        for (int i = 1; i < 6; i++)
        {
            // Balls 1 to 5 come from 1 to 69 with no repeats, because each drawn number is removed
            // from numList before the next pick.
            ticket.balls[i] = numList[UnityEngine.Random.Range(0, numList.Count)];
            numList.Remove(ticket.balls[i]);
        }

        ticket.ticketBuyTime = setTime;
        return ticket;
    }

    private void SaveTickets()
    {
        TicketNumberString = CoverTicketsToString(playerTickets);
    }

    /// <summary>
    /// Covers the string to tickets.
    /// </summary>
    /// <returns>The string to tickets.</returns>
    /// <param name="str">String.</param>
    public APowerCubeTicket CoverTicket(string str)
    {
        string[] strArray = str.Split(',');
        APowerCubeTicket ticket = new APowerCubeTicket();
        // A string without exactly eight fields, including an empty one, gives a new ticket with
        // nothing parsed; a field that fails to parse is set to 0 by TryParse.
        if (strArray.Length == 8)
        {
            for (int i = 0; i < 6; i++)
            {
                int.TryParse(strArray[i], out ticket.balls[i]);
            }
            int.TryParse(strArray[6], out ticket.ticketUid);
            int.TryParse(strArray[7], out ticket.ticketBuyTime);

            return ticket;
        }
        else
        {
            return ticket;
        }
    }

    public List<APowerCubeTicket> CoverStringToTickets(string str)
    {
        List<APowerCubeTicket> tickets = new List<APowerCubeTicket>();
        if (!string.IsNullOrEmpty(str))
        {
            // Each '|'-separated piece becomes one ticket; null or empty input gives an empty
            // list.
            string[] ticketStrings = str.Split('|');
            for (int i = 0; i < ticketStrings.Length; i++)
            {
                tickets.Add(CoverTicket(ticketStrings[i]));
            }
        }
        return tickets;
    }

    /// <summary>
    /// Covers the string.
    /// </summary>
    /// <returns>The string.</returns>
    /// <param name="ticket">Ticket.</param>
    public string CoverString(APowerCubeTicket ticket)
    {
        string str = string.Empty;
        //6 numbers
        for (int i = 0; i < 6; i++)
        {
            // Builds e.g. "7,3,18,25,44,69,100001,K", where K is the day key, in the field order
            // CoverTicket expects.
            str += ticket.balls[i] + ",";
        }
        //add uid
        str += ticket.ticketUid + ",";
        str += ticket.ticketBuyTime;
        return str;
    }

    public string CoverTicketsToString(List<APowerCubeTicket> tickets)
    {
        string str = string.Empty;
        if (tickets.Count > 0)
        {
            // Stops before the last ticket so '|' only separates entries and never trails; no
            // tickets gives an empty string, which CoverStringToTickets reads back as an empty
            // list.
            for (int i = 0; i < tickets.Count - 1; i++)
            {
                str += CoverString(tickets[i]) + "|";
            }
            str += CoverString(tickets.Last());
        }
        return str;
    }
}
