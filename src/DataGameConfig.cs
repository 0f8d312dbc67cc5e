/*
 * Holds three fixed ten-entry tables built once in the static constructor: two rising integer
 * lists and one falling float list.
 */
using System.Collections.Generic;


	
public class DataGameConfig{

	/// <summary>
	/// readonly fixes only the list references; the lists themselves stay mutable and are shared by
	/// all readers.
	/// </summary>
	public static readonly List<int> HuoliList;
	public static readonly List<int> DanrongList;
	public static readonly List<float> ShesuList;

	public DataGameConfig() {}
	
	static DataGameConfig () {
		List<int> h = new List<int>(10);
		h.Add(20);
		h.Add(23);
		h.Add(27);
		h.Add(32);
		h.Add(38);
		h.Add(45);
		h.Add(53);
		h.Add(62);
		h.Add(72);
		h.Add(83);
		HuoliList = h;
		
		List<int> d = new List<int>(10);
		d.Add(30);
		d.Add(35);
		d.Add(40);
		d.Add(50);
		d.Add(60);
		d.Add(80);
		d.Add(100);
		d.Add(120);
		d.Add(150);
		d.Add(200);
		DanrongList = d;
		
		List<float> s = new List<float>(10);
		s.Add(0.12f);
		s.Add(0.115f);
		s.Add(0.11f);
		s.Add(0.105f);
		s.Add(0.1f);
		s.Add(0.09f);
		s.Add(0.085f);
		s.Add(0.08f);
		s.Add(0.075f);
		s.Add(0.07f);
		ShesuList = s;
	}
}
