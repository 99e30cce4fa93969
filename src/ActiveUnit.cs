/// <summary>
/// A unit in battle. A debuff eats the combo first; the total follows Unit's damage + combo -
/// debuff.
/// </summary>
public class ActiveUnit
{
	private Unit unit;

	public ActiveUnit(Unit nUnit)
	{
		unit = nUnit;
	}

	public string unitThumbName { get { return unit.GetUnitIconFromUnitName(); } }
	public UNIT_TYPE unitType { get { return unit.attribute; } }
	public string unitDamageForPoker { get { return unit.unitDamageForPoker; } }
	public bool FromVault { get { return unit.from_vault; } }
	public int comboDamage { get { return unit.combo; } }
	public int debuff { get { return unit.debuff; } }
	public int comboDamageWithDebuff { get { return System.Math.Max(unit.combo - unit.debuff, 0); } }
	public int totalDamageWithDebuff { get { return unit.damage + unit.combo - unit.debuff; } }
}
