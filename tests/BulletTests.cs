using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BulletTests {
    [Fact]
    public void BulletKillsEnemyWhichPaysItsValue() {
        GameObject camera = new GameObject("Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        new GameObject("Popups") { tag = "Popup Texts Parent" };
        GameObject popup = Engine.Prefab("Popup");
        new GameObject("Text").transform.parent = popup.transform;
        popup.transform.GetChild(0).gameObject.AddComponent<TextMeshProUGUI>();
        new GameObject("FloatingTextController").AddComponent<FloatingTextController>().popupTextPrefab = popup;
        TextMeshProUGUI moneyText = new GameObject("Money").AddComponent<TextMeshProUGUI>();
        moneyText.gameObject.AddComponent<Animator>();
        new GameObject("MoneyManager").AddComponent<MoneyManager>().moneyText = moneyText;
        GameObject enemy = new GameObject("Enemy") { tag = "Enemy" };
        enemy.transform.position = new Vector3(3, 0);
        enemy.AddComponent<Collider2D>();
        enemy.AddComponent<Enemy>().health = 50;
        MoneyManager.money = 0;

        for (int shot = 0; shot < 2; shot++) {
            GameObject bullet = new GameObject("Bullet");
            bullet.AddComponent<Collider2D>().isTrigger = true;
            bullet.AddComponent<Rigidbody2D>();
            Bullet b = bullet.AddComponent<Bullet>();
            b.enemyHitSounds = new[] { new AudioClip { name = "hit" } };
            b.weapon = new Weapon { damage = 25, bulletSpeed = 10, range = 20 };
            b.SetDirection(Vector3.right);
            for (int i = 0; i < 30; i++) Engine.Frame();
            Assert.False(bullet);
        }

        Assert.False(enemy);
        Assert.Equal(5, MoneyManager.money);
    }
}
