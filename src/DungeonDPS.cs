/// <summary>
/// Pairs a dog's id with a damage value, both zero in the default constructor.
/// </summary>
public class DungeonDPS
{
    public int dog_id;
    public double dog_damage;

    public DungeonDPS() {
        this.dog_id = 0;
        this.dog_damage = 0;
    }

    public DungeonDPS(int id, double dps) {
        this.dog_id = id;
        this.dog_damage = dps;
    }
}
