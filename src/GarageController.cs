using UnityEngine;

public class GarageController : MonoBehaviour
{
	public Transform[] cars;
	private int shownCar;

	void Start()
	{
		// Cars bought earlier are open again at the next start.
		for (int i = 0; i < cars.Length; i++)
		{
			if (PlayerPrefs.HasKey("Car" + i + "Open"))
				Lock(i).carLocked = false;
		}
		ChooseCar(PlayerPrefs.GetInt("SelectedCarIndex", 0));
	}

	CarLocked Lock(int n)
	{
		return cars[n].GetComponent<CarLocked>();
	}

	/// <summary>
	/// Shows car n alone; only an open car is saved for GameCarList.
	/// </summary>
	public void ChooseCar(int n)
	{
		for (int i = 0; i < cars.Length; i++)
			cars[i].gameObject.SetActive(i == n);
		shownCar = n;
		if (!Lock(n).carLocked)
			PlayerPrefs.SetInt("SelectedCarIndex", n);
	}

	public void BuyCar()
	{
		CarLocked car = Lock(shownCar);
		PlayerMoney money = GetComponent<PlayerMoney>();
		if (!car.carLocked || money.GetMoney() < car.carPrice)
			return;
		money.AddMoney(-car.carPrice, true);
		PlayerPrefs.SetInt("Car" + shownCar + "Open", 1);
		car.carLocked = false;
		ChooseCar(shownCar);
		cars[shownCar].GetComponent<DailyBonus>().PlayerBuyedCar();
	}

	public void OpenedTimeColor()
	{
		cars[shownCar].GetComponent<ColorSetting>().OpenedTimeColor();
	}
}
