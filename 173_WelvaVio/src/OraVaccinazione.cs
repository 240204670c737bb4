/*
 * Data holder with the same nullable integer parts as OraPrenotazione: calendar fields, clock
 * fields, a single time value and a time zone offset. The properties only read and write their
 * backing fields, so no range or null checks apply to any part.
 */
namespace WelvaVio;

public class OraVaccinazione
{
	private int? _date;

	private int? _day;

	private int? _hours;

	private int? _minutes;

	private int? _month;

	private int? _seconds;

	/// <summary>
	/// Independent of the other parts; writing it does not update the calendar or clock fields.
	/// </summary>
	private int? _time;

	private int? _timezoneOffset;

	private int? _year;

	public int? date
	{
		get
		{
			return _date;
		}
		set
		{
			_date = value;
		}
	}

	public int? day
	{
		get
		{
			return _day;
		}
		set
		{
			_day = value;
		}
	}

	public int? hours
	{
		get
		{
			return _hours;
		}
		set
		{
			_hours = value;
		}
	}

	public int? minutes
	{
		get
		{
			return _minutes;
		}
		set
		{
			_minutes = value;
		}
	}

	public int? month
	{
		get
		{
			return _month;
		}
		set
		{
			_month = value;
		}
	}

	public int? seconds
	{
		get
		{
			return _seconds;
		}
		set
		{
			_seconds = value;
		}
	}

	public int? time
	{
		get
		{
			return _time;
		}
		set
		{
			_time = value;
		}
	}

	public int? timezoneOffset
	{
		get
		{
			return _timezoneOffset;
		}
		set
		{
			_timezoneOffset = value;
		}
	}

	public int? year
	{
		get
		{
			return _year;
		}
		set
		{
			_year = value;
		}
	}
}
