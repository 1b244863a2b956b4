// Options loaded through AjaxMethod, on the example page that derives from the AJAX page stand-in.
const { test } = require('node:test');
const assert = require('node:assert');
const { open } = require('./helper');

test('typing loads just the options that the method returned; one is picked and posted back', async () => {
  const page = await open('Ajax.aspx');
  await page.click('#ob_CityBoxTextbox');
  await page.keyboard.type('m');
  await page.waitForSelector('#ob_CityBoxOption2');
  assert.deepStrictEqual(await page.$$eval('#ob_CityBoxContainer td[id]', (cells) => cells.map((c) => c.textContent)), ['Madrid', 'Milan', 'Munich']);
  assert.strictEqual(await page.inputValue('#ob_CityBoxTextbox'), 'Madrid');
  await page.click('#ob_CityBoxOption1');
  assert.strictEqual(await page.inputValue('#ob_CityBoxHidden'), 'mil');
  await Promise.all([page.waitForNavigation(), page.click('input[type=submit]')]);
  assert.strictEqual(await page.textContent('#Changed'), 'Posted Milan (mil)');
});

test('a method that throws makes the combobox call OnAjaxError with its message', async () => {
  const page = await open('Ajax.aspx');
  await page.click('#ob_BrokenBoxTextbox');
  await page.keyboard.type('x');
  await page.waitForFunction(() => document.getElementById('error').textContent != '');
  assert.strictEqual(await page.textContent('#error'), 'No cities for x');
});
