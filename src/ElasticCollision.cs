/*
 * Runs an elastic-collision demo with two gravity-free rigidbodies. Each scenario button resets
 * positions and velocities, sets the masses, then RunSimulation parses the typed speeds and
 * launches the bodies along the line between them, tilted for Task2. FixedUpdate records
 * velocities every physics step, and OnCollisionEnter uses those stored values to replace the
 * engine's contact response with the one-dimensional elastic formulas along the contact normal.
 * Update shows both speeds each frame unless an input error is showing. The pause button toggles
 * Time.timeScale, and every reset clears the pause.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class ElasticCollision : MonoBehaviour
{
    public Rigidbody object1;
    public Rigidbody object2;
    public TMP_InputField velocity1Input;
    public TMP_InputField velocity2Input;
    public TextMeshProUGUI velocity1Result;
    public TextMeshProUGUI velocity2Result;
    public Button buttonM1EqualsM2;
    public Button buttonM1MuchLessThanM2;
    public Button buttonM1GreaterOrLessThanM2;
    public Button buttonTask2;
    public Button pauseButton;

    private Vector3 initialPos1;
    private Vector3 initialPos2;
    private float v1;
    private float v2;
    public bool isM1GreaterThanM2 = true;
    private bool isTask2 = false;
    private bool isPaused = false;
    private bool hasInputError = false;
    // Velocities from before the physics step: the engine has already resolved a contact by the
    // time OnCollisionEnter runs.
    private Vector3 velocity1BeforeStep;
    private Vector3 velocity2BeforeStep;

    private void Start()
    {
        initialPos1 = object1.transform.position;
        initialPos2 = object2.transform.position;

        object1.useGravity = false;
        object2.useGravity = false;
        object1.collisionDetectionMode = CollisionDetectionMode.Continuous;
        object2.collisionDetectionMode = CollisionDetectionMode.Continuous;

        // Устанавливаем начальную скорость второго объекта равной нулю
        object2.velocity = Vector3.zero;

        // Each listener resets before setting masses and launching, so every run starts from the
        // positions captured above. The null checks let the scene leave out any button.
        if (buttonM1EqualsM2 != null)
        {
            buttonM1EqualsM2.onClick.AddListener(() =>
            {
                ResetSimulation();
                SetMasses(10f, 10f);
                SimulateM1EqualsM2();
            });
        }

        if (buttonM1MuchLessThanM2 != null)
        {
            buttonM1MuchLessThanM2.onClick.AddListener(() =>
            {
                ResetSimulation();
                SetMasses(10f, 1000f);
                SimulateM1MuchLessThanM2();
            });
        }

        if (buttonM1GreaterOrLessThanM2 != null)
        {
            buttonM1GreaterOrLessThanM2.onClick.AddListener(() =>
            {
                ResetSimulation();
                SetMasses(1000f, 10f);
                SimulateM1GreaterOrLessThanM2();
            });
        }

        if (buttonTask2 != null)
        {
            buttonTask2.onClick.AddListener(() =>
            {
                ResetSimulation();
                SetMasses(10f, 10f);
                SimulateTask2();
            });
        }

        if (pauseButton != null)
        {
            pauseButton.onClick.AddListener(TogglePause);
        }
    }

    private void Update()
    {
        // An input error message stays on screen until the next run.
        if (hasInputError) return;

        // Обновление скорости объектов в реальном времени
        velocity1Result.text = $"{object1.velocity.magnitude:F2}";
        // Shows speed magnitude, not direction; for example, a velocity of (3,0,4) is shown as
        // "5.00".
        velocity2Result.text = $"{object2.velocity.magnitude:F2}";
    }

    private void ResetSimulation()
    {
        object1.transform.position = initialPos1;
        object2.transform.position = initialPos2;

        object1.velocity = Vector3.zero;
        object2.velocity = Vector3.zero;

        object1.angularVelocity = Vector3.zero;
        object2.angularVelocity = Vector3.zero;

        velocity1Result.text = "";
        velocity2Result.text = "";

        // Если время было на паузе, возобновляем его
        if (isPaused)
        {
            Time.timeScale = 1;
            isPaused = false;
        }
    }

    private void SetMasses(float mass1, float mass2)
    {
        object1.mass = mass1;
        object2.mass = mass2;
    }

    public void SimulateM1EqualsM2()
    {
        isTask2 = false;
        RunSimulation(false);
    }

    public void SimulateM1MuchLessThanM2()
    {
        isTask2 = false;
        RunSimulation(false);
    }

    public void SimulateM1GreaterOrLessThanM2()
    {
        isTask2 = false;
        RunSimulation(false);
    }

    public void SimulateTask2()
    {
        isTask2 = true;
        RunSimulation(true);
    }

    private void RunSimulation(bool isNonCentral)
    {
        hasInputError = false;
        // Parsing uses the current culture's number format. On failure it returns before any
        // velocity is set, so the bodies stay at rest after the reset.
        if (!float.TryParse(velocity1Input.text, out v1))
        {
            hasInputError = true;
            velocity1Result.text = "Ошибка ввода скорости первого объекта!";
            return;
        }

        // A blank or whitespace-only second field means the second body starts at rest with v2 =
        // 0.
        bool hasSecondVelocity = !string.IsNullOrWhiteSpace(velocity2Input.text);

        if (hasSecondVelocity)
        {
            if (!float.TryParse(velocity2Input.text, out v2))
            {
                hasInputError = true;
                velocity2Result.text = "Ошибка ввода скорости второго объекта!";
                return;
            }
        }
        else
        {
            v2 = 0f; // По умолчанию устанавливаем скорость второго объекта в ноль
        }

        // Unit vector from object1 toward object2. If the two positions coincide, normalized gives
        // a zero vector and neither body moves.
        Vector3 collisionDirection = (object2.transform.position - object1.transform.position).normalized;

        if (isNonCentral)
        {
            // Наклон тел для нецентрального столкновения
            collisionDirection += new Vector3(0.3f, 0f, 0.1f);
            collisionDirection.Normalize();
        }

        // Устанавливаем скорости объектов
        if (hasSecondVelocity)
        {
            object1.velocity = collisionDirection * v1;
            // The second body is sent back toward the first. A negative typed speed reverses
            // either body's direction.
            object2.velocity = -collisionDirection * v2;
        }
        else
        {
            object1.velocity = collisionDirection * v1;
            object2.velocity = Vector3.zero; // Второй объект покоится
        }

        // Добавляем вращение к объектам
        float torqueMultiplier = 20f; // Множитель крутящего момента
        // Spin about the vertical axis grows with speed and mass; for example, v1 = 5 with mass 10
        // gives a torque of 5*10*20 = 1000.
        object1.AddTorque(Vector3.up * v1 * object1.mass * torqueMultiplier);
        object2.AddTorque(Vector3.up * v2 * object2.mass * torqueMultiplier);

        // Если второй объект покоится, добавляем ему небольшое вращение
        if (v2 == 0)
        {
            object2.AddTorque(Vector3.up * 0.1f * object2.mass * torqueMultiplier);
        }
    }

    private void FixedUpdate()
    {
        // These velocities are stored on every physics step, so OnCollisionEnter sees values from
        // before the engine resolved the contact.
        velocity1BeforeStep = object1.velocity;
        velocity2BeforeStep = object2.velocity;
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Обрабатываем только столкновение со вторым объектом
        if (collision.gameObject != object2.gameObject) return;

        float m1 = object1.mass;
        float m2 = object2.mass;

        // Only the first contact's normal is used. Flipping its sign flips v1n, v2n and both
        // results together, so the final velocities do not depend on which way the normal points.
        Vector3 normal = collision.contacts[0].normal;

        float v1n = Vector3.Dot(velocity1BeforeStep, normal);
        float v2n = Vector3.Dot(velocity2BeforeStep, normal);

        // Применяем формулы упругого столкновения без изменения масс объектов местами
        float v1nAfter = ((m1 - m2) / (m1 + m2)) * v1n + (2 * m2 / (m1 + m2)) * v2n;
        float v2nAfter = (2 * m1 / (m1 + m2)) * v1n + ((m2 - m1) / (m1 + m2)) * v2n;

        // Обновляем скорости объектов, сохраняя тангенциальные компоненты
        Vector3 v1AfterVector = velocity1BeforeStep - (normal * (v1n - v1nAfter));
        Vector3 v2AfterVector = velocity2BeforeStep - (normal * (v2n - v2nAfter));

        // This overwrites the engine's resolved linear velocities. Angular velocity is left as the
        // engine set it.
        object1.velocity = v1AfterVector;
        object2.velocity = v2AfterVector;
    }

    private void TogglePause()
    {
        isPaused = !isPaused;
        // A time scale of 0 stops physics steps and FixedUpdate, while Update keeps refreshing the
        // speed display.
        Time.timeScale = isPaused ? 0 : 1;
    }
}
