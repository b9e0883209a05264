/// <summary>
/// Lists five weather kinds, numbered from 0 for WeatherTypeSun to 4 for WeatherTypeSnow.
/// </summary>
public enum WeatherType { WeatherTypeSun, WeatherTypeCloud, WeatherTypeRain, WeatherTypeWind,WeatherTypeSnow };
