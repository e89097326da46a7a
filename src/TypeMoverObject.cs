/// <summary>
/// The kind of object a spawner creates: a traffic car or a coin.
/// </summary>
public enum TypeMoverObject
{
    TrafficCar,
    Coin
}
