using System.Collections.Generic;

public class GameUtil
{
	/// <summary>
	/// KMB 형태로 바꾼다.
    /// 추가 기능 - 지수를 유동적으로 바꾼다
    /// 지수를 유동적으로 바꾸기위해 mantissa, exponent를 리턴한다
	/// </summary>
	public static string GetValueKMBStyle(long raiseGold)
    {
        //출력문으로 내보내면, 1자리(1.0T) 2자리(10T)의 형태로 나온다. 이를 해결하기 위함
        double mantissa;
        string exponent;

        //output수는 out로 그냥 output으로 내보내준다.
        return GetValueKMBStyle(raiseGold, out mantissa, out exponent);
	}

    /// <summary>
    /// The long is divided by the largest unit it reaches: 1,000 gives K, 1,000,000 gives M, 10^9
    /// gives B, and 10^12 gives T. Anything below 1,000 has no suffix.
    /// </summary>
    public static string GetValueKMBStyle(long raiseGold, out double mantissa, out string exponent)
    {
        // 가수가 10 미만이면 소수점 한 자리(예: 1.0T)로 표시한다. 0.05를 빼서 반올림되지 않게 한다
        bool showsOneDecimal = false;

        mantissa = 0.0;
        exponent = string.Empty;
        // 1000000000000L = 1조 
        if (raiseGold >= 1000000000000L)
        {
            mantissa = (double)raiseGold / 1000000000000L;
            exponent = "T";
            //10T 아래는 소수점 표시
            if (raiseGold < 10000000000000L)
                showsOneDecimal = true;
        }
        else if (raiseGold >= 1000000000L)
        {
            mantissa = (double)raiseGold / 1000000000L;
            exponent = "B";
            if (raiseGold < 10000000000L)
                showsOneDecimal = true;
        }
        else if (raiseGold >= 1000000L)
        {
            mantissa = (double)raiseGold / 1000000L;
            exponent = "M";
            if (raiseGold < 10000000L)
                showsOneDecimal = true;
        }
        else if (raiseGold >= 1000L)
        {
            mantissa = (double)raiseGold / 1000L;
            exponent = "K";
            if (raiseGold < 10000L)
                showsOneDecimal = true;
        }
        else
        {
            mantissa = raiseGold;
            exponent = string.Empty;
        }

        // This is reached only when raiseGold is 0.
        if (mantissa == 0)
            return "0";

        if (showsOneDecimal)
        {
            // When the mantissa is below 10, one decimal is shown. Subtracting 0.05 turns rounding
            // into truncation, so 1290 gives 1.24 and prints "1.2K", and 9990 prints "9.9K"
            // instead of "10.0K".
            return StringUtil.MakeFullString(((mantissa)-0.05).ToString("#.0"),
                "[FBBB0F]", exponent, "[-]");
        }
        else
        {
            // The cast truncates: 12,345 prints "12K" and 999 prints "999". The exponent goes
            // between NGUI color tags.
            return StringUtil.MakeFullString(((int)mantissa).ToString("#"),
                "[FBBB0F]", exponent, "[-]");
        }
    }

	/// <summary>
	/// 카드 족보를 계산합니다.
	/// </summary>
	public static string CalculateCombination(List<Unit > cards)
	{
		bool isStraight = CheckStraight(cards);
		bool isFlush = CheckFlush(cards);
		
		if (isStraight == true && isFlush == true)
			return "STRAIGHTFLUSH";

		if (isStraight == true)
			return "STRAIGHT";

		if (isFlush == true)
			return "FLUSH";

		//숫자별 카드 수를 센다
		Dictionary<int, int > numberDic = MakeNumberDic(cards);

		if (Check4Cards(numberDic) == true)
			return "FOURCARD";

		if (CheckFullHouse(numberDic, cards.Count) == true)
			return "FULLHOUSE";

		if (CheckTriple(numberDic) == true)
			return "TRIPLE";

		if (Check2Pair(numberDic) == true)
			return "TWOPAIR";

		if (Check1Pair(numberDic) == true)
			return "ONEPAIR";

		return string.Empty;
	}

	/// <summary>
	/// 스트레이트 인지 확인 합니다.
	/// </summary>
	private static bool CheckStraight(List<Unit > cards)
	{
		//스트레이트가 가능한 카드르 더 갯수가 부족하면 무시!
		if (cards.Count < 5)
			return false;

		List<int > numbers = new List<int>();
		for (int i = 0; i < cards.Count; i++)
		{
			numbers.Add(cards[i].damage);
		}
		numbers.Sort();

		for (int i = 1; i < 5; i++)
		{
			if (numbers[i - 1] + 1 != numbers[i])
				return false;
		}

		return true;
	}

	/// <summary>
	/// 플러쉬 인지 확인 합니다.
	/// </summary>
	private static bool CheckFlush(List<Unit > cards)
	{
		//플러쉬가 가능한 카드 갯수가 부족하면 무시!
		if (cards.Count < 5)
			return false;

		// Every card must share the attribute, not just five of them.
		UNIT_TYPE type = cards[0].attribute;

		for (int i = 1; i < cards.Count; i++)
		{
			if (type != cards[i].attribute)
				return false;
		}

		return true;
	}

	/// <summary>
	/// number가 4개 있는지 확인합니다.
	/// </summary>
	private static bool Check4Cards(Dictionary<int, int > numberDic)
	{
		return CheckXCard(numberDic, 4);
	}

	/// <summary>
	/// number가 3개 있는지 확인합니다.
	/// </summary>
	private static bool CheckTriple(Dictionary<int, int > numberDic)
	{
		return CheckXCard(numberDic, 3);
	}

	/// <summary>
	/// Full House 인지 확인 합니다.
	/// </summary>
	private static bool CheckFullHouse(Dictionary<int, int > numberDic, int cardCount)
	{
		// The hand needs a number held exactly three times plus another held exactly twice.
		if (cardCount < 5)
			return false;

		if (CheckXCard(numberDic, 3) == true && CheckXCard(numberDic, 2) == true)
			return true;

		return false;
	}

	/// <summary>
	/// Pair가 2개 있는지 확인합니다.
	/// </summary>
	private static bool Check2Pair(Dictionary<int, int > numberDic)
	{
		// The pair count must be exactly 2. Three pairs fail here and fall through to ONEPAIR.
		int pairCount = 0;
		foreach (int key in numberDic.Keys)
		{
			if (numberDic[key] == 2)
				pairCount++;
		}

		if (pairCount == 2)
			return true;

		return false;
	}

	/// <summary>
	/// Pair가 1개 있는지 확인합니다.
	/// </summary>
	private static bool Check1Pair(Dictionary<int, int > numberDic)
	{
		return CheckXCard(numberDic, 2);
	}

	/// <summary>
	/// The match is exact, so a number held five times satisfies none of the 4, 3 or 2 checks.
	/// </summary>
	private static bool CheckXCard(Dictionary<int, int > numberDic, int checkNumber)
	{
		foreach (int key in numberDic.Keys)
		{
			if (numberDic[key] == checkNumber)
				return true;
		}

		return false;
	}

	private static Dictionary<int, int > MakeNumberDic(List<Unit > cards)
	{
		Dictionary<int, int > numberDic = new Dictionary<int, int >();
		for (int i = 0; i < cards.Count; i++)
		{
			if (numberDic.ContainsKey(cards[i].damage) == true)
				numberDic[cards[i].damage]++;
			else
				numberDic.Add(cards[i].damage, 1);
		}
		return numberDic;
	}

    /// <summary>
    /// Maps a UI size of 0.8 to 1.2 onto 0 to 1, so 1.0 gives 0.5. Input is not clamped: 1.4 gives
    /// 1.5.
    /// </summary>
    public static float GetUISizeSliderValue(float uiSize)
    {
        //UI 크기 환산값 = (현재 UI 사이즈 - 0.8f) / (1.2f - 0.8f)
        return (uiSize - 0.8f) / (1.2f - 0.8f);  
    }

    /// <summary>
    /// This is the inverse of GetUISizeSliderValue: 0.5 gives 1.0.
    /// </summary>
    public static float GetUISizeFromSliderValue(float sliderValue)
    {
        //UI 크기 환산값 = (현재 UI 사이즈 - 0.8f) / (1.2f - 0.8f)
        //sliderValue 에서 현재 UI 사이즈를 구한다
        return (sliderValue * (1.2f - 0.8f)) + 0.8f;
    }
    
}
