// Shared by the tests: the address of the site on the host, form posts, and pages in Debian's chromium.
const { chromium } = require('playwright-core');
const assert = require('node:assert');
const { before, after, afterEach } = require('node:test');

const site = process.env.SITE_URL || 'http://127.0.0.1:' + (process.env.PORT || 8080) + '/';

async function get(path) {
  const response = await fetch(site + path);
  return { status: response.status, type: response.headers.get('content-type'), body: await response.text() };
}

// Posts the page's form back, with its hidden fields and the given ones.
async function postBack(path, html, fields) {
  const form = new URLSearchParams();
  for (const [, name, value] of html.matchAll(/<input type="hidden" name="([^"]+)" id="[^"]*" value="([^"]*)"/g)) {
    form.set(name, value);
  }
  for (const name in fields) {
    form.set(name, fields[name]);
  }
  const response = await fetch(site + path, { method: 'POST', body: form });
  return response.text();
}

let browser, pages = [];
before(async () => {
  browser = await chromium.launch({
    executablePath: '/usr/bin/chromium',
    args: ['--no-sandbox', '--disable-gpu', '--disable-background-networking', '--disable-component-update', '--disable-sync', '--no-first-run'],
  });
});
after(() => browser.close());
afterEach(async () => {
  for (const page of pages.splice(0)) {
    await page.close();
    assert.deepStrictEqual(page.alerts, [], 'the page alerted');
  }
});

// Opens a page once its comboboxes have started; a page that alerts fails its test.
async function open(path) {
  const page = await browser.newPage();
  page.alerts = [];
  page.on('dialog', (dialog) => { page.alerts.push(dialog.message()); dialog.dismiss(); });
  pages.push(page);
  await page.goto(site + path);
  return page;
}

module.exports = { site, get, postBack, open };
